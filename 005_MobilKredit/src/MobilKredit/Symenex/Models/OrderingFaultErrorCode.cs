/*
 * Fault codes 0 to 4, with the same names and values that FaultErrorCode starts with.
 */
namespace MobilKredit.Symenex.Models
{
    public enum OrderingFaultErrorCode
    {
        SessionUserNotLoggedIn = 0,
        LoginFailed = 1,
        LicenceNotValid = 2,
        InsertOrderError = 3,
        DeleteOrderError = 4,
    }
}
