// Stands in for the maker's Engine.SMTP: asks the mail server about one address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DnsClient;
using MailKit.Net.Proxy;

namespace Engine.SMTP
{
    public class Sender
    {
        public ServersList Socks5List { get; set; }
        public int Timeout { get; set; } = 60000;
        public SMTPTask smtpTask;

        public void TestSend()
        {
            SMTPTask task = this.smtpTask;
            try
            {
                IEnumerable<Server> proxies = task.SendingMode == TaskSendingMode.Direct ? new Server[] { null } : this.Socks5List;
                Exception failure = new IOException("No SOCKS5 proxy is set.");
                IPAddress[] servers = new string[] { task.PrimaryDNS, task.SecondaryDNS }
                    .Where(dns => !string.IsNullOrEmpty(dns)).Select(IPAddress.Parse).ToArray();
                LookupClient client = new LookupClient(new LookupClientOptions(servers) { ThrowDnsErrors = true });
                string domain = task.Rcpt.Substring(task.Rcpt.LastIndexOf('@') + 1);
                List<string> hosts = client.Query(domain, QueryType.MX).Answers.MxRecords()
                    .OrderBy(mx => mx.Preference).Select(mx => mx.Exchange.Value.TrimEnd('.')).ToList();
                if (hosts.Count == 0)
                    hosts.Add(domain);
                foreach (string host in hosts)
                {
                    foreach (Server proxy in proxies)
                    {
                        try
                        {
                            using (Stream stream = this.Connect(host, proxy))
                                this.Talk(stream, task);
                            task.Status = "Done";
                            return;
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                        }
                    }
                }
                throw failure;
            }
            catch (Exception ex)
            {
                task.Log.Append(ex.Message + "\r\n");
                task.SetStatus("Error", ex.Message);
            }
        }

        private Stream Connect(string host, Server proxy)
        {
            if (proxy == null)
            {
                TcpClient client = new TcpClient { ReceiveTimeout = this.Timeout };
                using (CancellationTokenSource cancel = new CancellationTokenSource(this.Timeout))
                    client.ConnectAsync(host, 25, cancel.Token).AsTask().GetAwaiter().GetResult();
                return client.GetStream();
            }

            Socks5Client socks = string.IsNullOrEmpty(proxy.User) ? new Socks5Client(proxy.Host, proxy.Port)
                : new Socks5Client(proxy.Host, proxy.Port, new NetworkCredential(proxy.User, proxy.Password));
            Stream stream = socks.Connect(host, 25, this.Timeout);
            stream.ReadTimeout = this.Timeout;
            return stream;
        }

        private void Talk(Stream stream, SMTPTask task)
        {
            StreamReader reader = new StreamReader(stream);
            StreamWriter writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
            string[] commands = { null, "HELO " + task.DomainForHELO, "MAIL FROM:<" + task.From + ">", "RCPT TO:<" + task.Rcpt + ">", "QUIT" };
            foreach (string command in commands)
            {
                if (command != null)
                {
                    writer.WriteLine(command);
                    task.Log.Append(command + "\r\n");
                }
                string line;
                do
                {
                    line = reader.ReadLine() ?? throw new IOException("The server closed the connection.");
                    task.Log.Append(line + "\r\n");
                }
                while (line.Length > 3 && line[3] == '-');
                // QUIT's reply goes only into the log.
                if (command != "QUIT")
                    task.Reply = new Reply { IntCode = int.Parse(line.Substring(0, 3)), Message = line.Substring(Math.Min(4, line.Length)) };
                if (task.Reply.IntCode < 200 || task.Reply.IntCode >= 400)
                    return;
            }
        }
    }
}
