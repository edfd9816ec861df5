namespace EmailVerifyComponent
{
    /// <summary>
    /// Code, Name and Description come from the result table. SMTPCode, SMTPMessage and Log come
    /// from the server dialogue.
    /// </summary>
    public class Result : IResult
    {
        /// <summary>
        /// Strings start empty rather than null, so fields never filled in still give clients
        /// defined values.
        /// </summary>
        public Result()
        {
            Code = 0;
            Description = string.Empty;
            Log = string.Empty;
            Name = string.Empty;
            SMTPCode = 0;
            SMTPMessage = string.Empty;
        }

        public int Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Log
        {
            get { return _Log; }
            set { _Log = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public int SMTPCode
        {
            get { return _SMTPCode; }
            set { _SMTPCode = value; }
        }

        public string SMTPMessage
        {
            get { return _SMTPMessage; }
            set { _SMTPMessage = value; }
        }

        private int _Code;
        private string _Description;
        private string _Log;
        private string _Name;
        private int _SMTPCode;
        private string _SMTPMessage;
    }
}
