// Stands in for the maker's Engine.SMTP: the mailer's mode.
namespace Engine.SMTP
{
    public enum SendingMode
    {
        Direct,
        ProxyChain
    }
}
