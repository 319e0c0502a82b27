/*
 * Numeric fault codes 0 to 6; the first five share names and values with OrderingFaultErrorCode.
 */
namespace MobilKredit.Symenex.Models
{
    public enum FaultErrorCode
    {
        SessionUserNotLoggedIn = 0,
        LoginFailed = 1,
        LicenceNotValid = 2,
        InsertOrderError = 3,
        DeleteOrderError = 4,
        InstallationNotFound = 5,
        ChargeAccountIsNotValidError = 6,
    }
}
