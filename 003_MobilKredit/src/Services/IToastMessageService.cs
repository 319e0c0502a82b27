namespace MobilKredit.Services
{
    /// <summary>
    /// Defines methods that show a message as a long or short toast.
    /// </summary>
    public interface IToastMessageService
    {
        void LongAlert(string message);

        void ShortAlert(string message);
    }
}
