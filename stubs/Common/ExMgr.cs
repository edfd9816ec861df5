// Stands in for the maker's Common: hands reported exceptions to the report handlers.
using System;

namespace Common
{
    public static class ExMgr
    {
        public delegate void DelegateSendWebBugReport(string report);

        public static DelegateSendWebBugReport handlerSendAlertReport;
        public static DelegateSendWebBugReport handlerSendErrorReport;

        public static void Error(Exception ex)
        {
            handlerSendErrorReport?.Invoke(ex.ToString());
        }
    }
}
