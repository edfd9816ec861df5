// Stands in for the maker's Common: the result table, indexed by Code.
using System.Collections.Generic;

namespace Common
{
    public class SendingResults : List<SendingResult>
    {
        public SendingResults()
        {
            Add(new SendingResult(0, "Unknown", "The reply tells nothing certain."));
            Add(new SendingResult(1, "Valid", "The server accepts the address."));
            Add(new SendingResult(2, "Invalid", "The server refuses the address."));
            Add(new SendingResult(3, "Bad syntax", "It is not an email address."));
            Add(new SendingResult(4, "Try later", "The server asks to try again later."));
            Add(new SendingResult(5, "No connection", "No mail server answered."));
        }

        public SendingResult Get(int smtpCode, string smtpMessage)
        {
            int range = smtpCode / 100;
            if (smtpCode == 0)
                return this[string.IsNullOrEmpty(smtpMessage) ? 0 : 5];
            return this[range == 2 ? 1 : range == 4 ? 4 : range == 5 ? 2 : 0];
        }
    }
}
