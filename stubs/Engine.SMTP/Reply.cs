// Stands in for the maker's Engine.SMTP: a server's reply.
namespace Engine.SMTP
{
    public class Reply
    {
        public int IntCode { get; set; }
        public string Message { get; set; } = "";
    }
}
