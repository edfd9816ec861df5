using System;
using System.Runtime.InteropServices;

using Common;
using Engine.SMTP;

namespace EmailVerifyComponent
{
    /// <summary>
    /// Exposed to COM. Clients create it through this ProgId and call it through IEmailVerifier.
    /// </summary>
    [Guid("02A0BCF3-66F0-4736-A20B-8DD4C5FAAA57")]
    [ProgId("EmailVerifierComponent.IEmailVerifier")]
    [ComVisible(true)]
    public class EmailVerifier : IEmailVerifier
    {
        /// <summary>
        /// Runs once per process. Every instance shares the reply-to-result table, and alert and
        /// error reports both go to the same web-report sender.
        /// </summary>
        static EmailVerifier()
        {
            SendingResults = new Common.SendingResults();
            Common.ExMgr.handlerSendAlertReport = new Common.ExMgr.DelegateSendWebBugReport(Common.WebReports.SendWebBugReport);
            Common.ExMgr.handlerSendErrorReport = new Common.ExMgr.DelegateSendWebBugReport(Common.WebReports.SendWebBugReport);
        }

        /// <summary>
        /// These defaults stay in effect until a client sets the matching properties.
        /// </summary>
        public EmailVerifier()
        {
            DirectMailer = new Engine.SMTP.DirectMailer();
            _DomainForHELO = "com";
            _MailFROM = "name";
            _MaxThreadsCount = 40;
            _PrimaryDNS = "192.168.1.1";
            Proxy = new Server();
            _SecondaryDNS = "192.168.1.1";
            _Tasks = new Engine.SMTP.SMTPTasks();
            _Timeout = 60;

            // A failure here is reported through ExMgr and then swallowed. The object is still
            // created, but the mailer may be left only partly configured.
            try
            {
                this.DirectMailer.Start();

                this.DirectMailer.SendingType = Engine.SMTP.SendingType.Socks5Mode; 
                this.DirectMailer.ThreadsCount = _MaxThreadsCount;
                // Timeout is held in seconds and the mailer takes milliseconds, so the default 60
                // becomes 60000. The Timeout setter converts the same way.
                this.DirectMailer.Timeout = _Timeout * 1000;

                Engine.SMTP.ServersList servers = new Engine.SMTP.ServersList();
                servers.Add(Proxy);

                this.DirectMailer.Socks5List = servers;
            }
            catch (Exception ex)
            {
                Common.ExMgr.Error(ex);
            }
        }

        public bool EmailAddressIsValid(string address)
        {
            return Common.EmailTools.IsEmail(address);
        }

        /// <summary>
        /// Keeps the raw SMTP code, message and log. It adds the code, name and description looked
        /// up from that code and message.
        /// </summary>
        static internal Result ToResult(Engine.SMTP.SMTPTask task)
        {
            Result result = new Result();

            result.SMTPCode = task.Reply.IntCode;
            result.SMTPMessage = task.Reply.Message;
            result.Log = task.Log.ToString();

            Common.SendingResult rslt = SendingResults.Get(result.SMTPCode, result.SMTPMessage);

            result.Code = rslt.Code;
            result.Name = rslt.Name;
            result.Description = rslt.Description;

            return result;
        }

        /// <summary>
        /// Queues the check on the mailer's worker threads and returns at once. The caller reads
        /// the task's status and reply later. Returns null if an exception is reported while
        /// setting up.
        /// </summary>
        public Engine.SMTP.SMTPTask StartVerify(string EmailAddress)
        {
            try
            {
                Engine.SMTP.SMTPTask smtpTask = new Engine.SMTP.SMTPTask();

                smtpTask.SetStatus("", "");
                smtpTask.From = this._MailFROM;
                smtpTask.DomainForHELO = this._DomainForHELO;
                smtpTask.PrimaryDNS = this._PrimaryDNS;
                smtpTask.SecondaryDNS = this._SecondaryDNS;
                smtpTask.Rcpt = EmailAddress;
                smtpTask.Message = "";

                lock (this.Tasks)
                {
                    this.Tasks.Add(smtpTask);
                }

                smtpTask.Status = "Sending";
                smtpTask.Log.Append("Sending test letter to email address\r\n");

                this.DirectMailer.AddTask(smtpTask);

                return smtpTask;
            }
            catch (Exception ex)
            {
                Common.ExMgr.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// Runs the check on the calling thread instead of through the mailer queue, but with the
        /// mailer's proxy list and timeout. Returns null when an exception is reported.
        /// </summary>
        public IResult Verify(string EmailAddress)
        {
            try
            {
                // Bad syntax is answered from entry 3 of the result table without contacting any
                // server. SMTPCode stays 0 and Log stays empty.
                if (!EmailAddressIsValid(EmailAddress))
                {
                    Common.SendingResult sr = SendingResults[3];

                    Result res = new Result();
                    res.Code = sr.Code;
                    res.Name = sr.Name;
                    res.Description = sr.Description;

                    return res;
                }

                SMTPTask task = new SMTPTask();

                task.From = this._MailFROM;
                task.DomainForHELO = this._DomainForHELO;
                task.PrimaryDNS = this._PrimaryDNS;
                task.SecondaryDNS = this._SecondaryDNS;
                task.Rcpt = EmailAddress;
                task.Message = "";

                Engine.SMTP.Sender sender = new Engine.SMTP.Sender();

                // The task takes its mode from the mailer, so the UseProxy value set before this
                // call decides direct or proxy-chain sending.
                if (this.DirectMailer.SendingMode == Engine.SMTP.SendingMode.Direct)
                    task.SendingMode = Engine.SMTP.TaskSendingMode.Direct;
                else
                    task.SendingMode = Engine.SMTP.TaskSendingMode.ProxyChain;

                sender.Socks5List = this.DirectMailer.Socks5List;
                sender.Timeout = this.DirectMailer.Timeout;
                sender.smtpTask = task;
                task.Sender = sender;

                sender.TestSend();

                return ToResult(task);
            }
            catch (Exception ex)
            {
                Common.ExMgr.Error(ex);
            }

            return null;
        }

        public string DomainForHELO
        {
            get { return _DomainForHELO; }
            set { _DomainForHELO = value; }
        } 

        public string MailFROM
        {
            get { return _MailFROM; }
            set { _MailFROM = value; }
        }

        public int MaxThreadsCount
        {
            get { return _MaxThreadsCount; }
            set
            {
                _MaxThreadsCount = value;
                DirectMailer.ThreadsCount = value;
            }
        }

        public string PrimaryDNS
        {
            get { return _PrimaryDNS; }
            set { _PrimaryDNS = value; }
        }

        public string ProxyHost
        {
            get { return Proxy.Host; }
            set { Proxy.Host = value; }
        }

        public string ProxyPassword
        {
            get { return Proxy.Password; }
            set { Proxy.Password = value; }
        }

        public int ProxyPort
        {
            get { return Proxy.Port; }
            set { Proxy.Port = value; }
        }

        public string ProxyUser
        {
            get { return Proxy.User; }
            set { Proxy.User = value; }
        }

        public string SecondaryDNS
        {
            get { return _SecondaryDNS; }
            set { _SecondaryDNS = value; }
        }

        public Engine.SMTP.SMTPTasks Tasks
        {
            get { return _Tasks; }
            set { _Tasks = value; }
        }

        /// <summary>
        /// Seconds.
        /// </summary>
        public int Timeout
        {
            get { return _Timeout; }
            set
            {
                _Timeout = value;
                DirectMailer.Timeout = value * 1000;
            }
        }

        /// <summary>
        /// Reads and writes the mailer's mode directly, so a change applies to the next Verify
        /// call.
        /// </summary>
        public bool UseProxy
        {
            get { return DirectMailer.SendingMode == Engine.SMTP.SendingMode.ProxyChain; }

            set
            {
                if (value)
                    DirectMailer.SendingMode = Engine.SMTP.SendingMode.ProxyChain;
                else
                    DirectMailer.SendingMode = Engine.SMTP.SendingMode.Direct;
            }
        }

        private Engine.SMTP.DirectMailer DirectMailer;
        private string _DomainForHELO;
        private string _MailFROM;
        private int _MaxThreadsCount;
        private string _PrimaryDNS;
        private Engine.SMTP.Server Proxy;
        private string _SecondaryDNS;
        private static Common.SendingResults SendingResults;
        private Engine.SMTP.SMTPTasks _Tasks;
        private int _Timeout;
    }
}
