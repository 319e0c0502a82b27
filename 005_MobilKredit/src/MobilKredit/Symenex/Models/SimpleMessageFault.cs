/*
 * Fault that carries one message set at construction; ToString returns that message, and
 * SystemErrorFault extends this class.
 */
namespace MobilKredit.Symenex.Models
{
    public class SimpleMessageFault
    {
        public SimpleMessageFault(string message)
        {
            this.Message = message;
        }

        public string Message { get; private set; }

        public override string ToString()
        {
            return this.Message;
        }
    }
}
