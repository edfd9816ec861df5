// Stands in for the maker's Common: the syntax check of an email address.
using System.Text.RegularExpressions;

namespace Common
{
    public static class EmailTools
    {
        private const string Atom = "[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+";

        public static bool IsEmail(string address)
        {
            return Regex.IsMatch(address, "^" + Atom + @"(\." + Atom + @")*@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$");
        }
    }
}
