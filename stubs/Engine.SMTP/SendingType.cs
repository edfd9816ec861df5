// Stands in for the maker's Engine.SMTP: how the mailer sends.
namespace Engine.SMTP
{
    public enum SendingType
    {
        Socks5Mode
    }
}
