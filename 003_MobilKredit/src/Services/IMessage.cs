/*
 * Defines methods that show a message as a long or short alert.
 */
namespace MobilKredit.Services
{
    public interface IMessage
    {
        void LongAlert(string message);

        void ShortAlert(string message);
    }
}
