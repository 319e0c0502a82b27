/*
 * One received message whose id, sender, send date and text are fixed at creation. Only ReadDate
 * can change, and it raises PropertyChanged so bound views update.
 */
using MobilKredit.Symenex.Models;
using Prism.Mvvm;
using System;

namespace MobilKredit.Models
{
    public class SmsMessages : BindableBase, ISmsMessagesDto
    {
        private DateTime? _readDate;

        public SmsMessages(int id, DateTime? readDate, string sender, DateTime sentDate, string text)
        {
            Id = id;
            // Goes through SetProperty, but no listener can be attached yet during construction.
            ReadDate = readDate;
            Sender = sender;
            SentDate = sentDate;
            Text = text;
        }

        public int Id { get; }

        public DateTime? ReadDate { get => _readDate; set => SetProperty(ref _readDate, value); }

        public string Sender { get; }

        public DateTime SentDate { get; }

        public string Text { get; }
    }
}
