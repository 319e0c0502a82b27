/*
 * Settable implementation of ISmsMessagesDto; its public setters allow writes that the interface's
 * getter-only members do not expose.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public class SmsMessagesDto : ISmsMessagesDto
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public DateTime? ReadDate { get; set; }
        public string Sender { get; set; }
        public DateTime SentDate { get; set; }

    }
}
