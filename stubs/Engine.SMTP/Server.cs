// Stands in for the maker's Engine.SMTP: a SOCKS5 proxy.
namespace Engine.SMTP
{
    public class Server
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
