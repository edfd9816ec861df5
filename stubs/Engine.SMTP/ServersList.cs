// Stands in for the maker's Engine.SMTP: the list of SOCKS5 proxies.
using System.Collections.Generic;

namespace Engine.SMTP
{
    public class ServersList : List<Server>
    {
    }
}
