// Stands in for the maker's web bug-report service: writes the report to standard error.
using System;

namespace Common
{
    public static class WebReports
    {
        public static void SendWebBugReport(string report)
        {
            Console.Error.WriteLine(report);
        }
    }
}
