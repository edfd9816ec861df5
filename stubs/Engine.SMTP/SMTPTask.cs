// Stands in for the maker's Engine.SMTP: one address to check.
using System.Text;

namespace Engine.SMTP
{
    public class SMTPTask
    {
        public string From { get; set; }
        public string DomainForHELO { get; set; }
        public string Rcpt { get; set; }
        public string Message { get; set; }
        public string Status { get; set; }
        public StringBuilder Log { get; } = new StringBuilder();
        public Reply Reply { get; set; } = new Reply();
        public TaskSendingMode SendingMode { get; set; }
        public Sender Sender { get; set; }
        public string PrimaryDNS { get; set; }
        public string SecondaryDNS { get; set; }

        public void SetStatus(string status, string message)
        {
            Status = status;
            Reply = new Reply { Message = message };
        }
    }
}
