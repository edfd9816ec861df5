using System.Runtime.InteropServices;

namespace EmailVerifyComponent
{
    [ComVisible(true)]
    public interface IResult
    {
        int Code { get; set; }
        string Description { get; set; }
        string Log { get; set; }
        string Name { get; set; }
        /// <summary>
        /// 0 when no server reply was read, as for a badly written address.
        /// </summary>
        int SMTPCode { get; set; }
        string SMTPMessage { get; set; }
    }
}
