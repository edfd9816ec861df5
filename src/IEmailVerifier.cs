using System.Runtime.InteropServices;

namespace EmailVerifyComponent
{
    /// <summary>
    /// ComVisible exposes these members to COM clients.
    /// </summary>
    [ComVisible(true)]
    public interface IEmailVerifier
    {
        bool EmailAddressIsValid(string address);
        /// <summary>
        /// Returns before the check ends; the task joins Tasks and its Status leaves "Sending" when
        /// done.
        /// </summary>
        Engine.SMTP.SMTPTask StartVerify(string EmailAddress);
        IResult Verify(string EmailAddress);
        string DomainForHELO { get; set; }
        string MailFROM { get; set; }
        int MaxThreadsCount { get; set; }
        string PrimaryDNS { get; set; }
        string ProxyHost { get; set; }
        string ProxyPassword { get; set; }
        int ProxyPort { get; set; }
        string ProxyUser { get; set; }
        string SecondaryDNS { get; set; }
        Engine.SMTP.SMTPTasks Tasks { get; set; }
        int Timeout { get; set; }
        bool UseProxy { get; set; }
    }
}
