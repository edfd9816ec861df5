using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace EmailVerifyComponent.Tests
{
    /// <summary>
    /// On 127.0.0.1:25. RCPT TO gets 250, but 550 for bob, 450 for carol and none for dave.
    /// </summary>
    public class SmtpServer
    {
        public SmtpServer()
        {
            // Start throws if another program already listens on port 25.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Task.Run(() => Serve(client.GetStream()));
                }
            });
        }

        private static void Serve(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            StreamWriter writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
            // One WriteLine sends a two-line greeting, "220-" then "220", so clients must read
            // continuation lines.
            writer.WriteLine("220-test server\r\n220 ready");
            string line;
            while ((line = reader.ReadLine()) != "QUIT")
            {
                // No reply for dave, so the client waits out its timeout.
                if (!line.Contains("dave@"))
                    writer.WriteLine(line.Contains("bob@") ? "550 no such mailbox" : line.Contains("carol@") ? "450 busy" : "250 ok");
            }
            writer.WriteLine("221 bye");
            stream.Dispose();
        }
    }
}
