/*
 * Fetches SMS messages and their unread state from the ordering proxy, sending each call through
 * HttpClientCallerService. It also drives a pulsing FadedOpacity value that the UI can bind to;
 * because the class derives from BindableBase, each change raises a property notification. Every
 * server call is skipped when SystemSettings.IsSmsMessages is off. IsUnreadSmsMessagesAnimation
 * asks the server for unread messages and, if there are any, starts the pulse in the background.
 * The pulse keeps running until FadedOpacityActivated becomes false, then sets the opacity back to
 * 0.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using Prism.Mvvm;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobilKredit.Services
{
    public class SmsMessagesService : BindableBase
    {
        private readonly IOrderingProxy _orderingProxy;
        private float _fadedOpacity;
        private readonly IGlobalInformation _globalInformation;
        private readonly IPageDialogService _pageDialogService;
        private readonly HttpClientCallerService _httpClientCallerService;

        public SmsMessagesService(
            IOrderingProxy orderingProxy,
            IGlobalInformation globalInformation,
            IPageDialogService pageDialogService,
            HttpClientCallerService httpClientCallerService)
        {
            _globalInformation = globalInformation;
            _pageDialogService = pageDialogService;
            _httpClientCallerService = httpClientCallerService;
            _orderingProxy = orderingProxy;
        }

        public float FadedOpacity
        {
            get => _fadedOpacity;
            private set => SetProperty(ref _fadedOpacity, value);
        }


        /// <summary>
        /// Acts as both the start guard and the loop condition. Setting it to false ends the pulse
        /// only after the current up-and-down cycle completes.
        /// </summary>
        public bool FadedOpacityActivated { get; set; }

        private async Task IndicateSmsMessages()
        {
            // Returns at once while a pulse is running, so repeated checks never start a second
            // loop.
            if (FadedOpacityActivated) return;

            FadedOpacityActivated = true;

            // The loop runs on a thread-pool task, but each opacity change is sent to the main
            // thread, where bound properties are updated.
            await Task.Run(async () =>
            {
                while (FadedOpacityActivated)
                {
                    // One cycle rises from 0.0 to 0.9, then falls from 1.0 to 0.1, in steps of 0.1
                    // every 100 ms: 20 steps, about 2 seconds per cycle.
                    for (float i = 0; i < 10; i++)
                    {
                        await Device.InvokeOnMainThreadAsync(() =>
                           {
                               FadedOpacity = i / 10F;

                           });
                        await Task.Delay(100);
                    }
                    for (float i = 10; i > 0; i--)
                    {
                        await Device.InvokeOnMainThreadAsync(() =>
                           {
                               FadedOpacity = i / 10F;
                           });
                        await Task.Delay(100);
                    }
                }
                // The sign goes once the pulse stops.
                await Device.InvokeOnMainThreadAsync(() => FadedOpacity = 0);

            });
        }

        public async Task<ObservableCollection<SmsMessages>> GetAllSmsMessagesAsync(CancellationToken token)
        {
            // Returns null rather than an empty collection when the feature is off, so callers
            // must check for null.
            if (!_globalInformation.SystemSettings.IsSmsMessages) return null!;

            var smsMessages = await _httpClientCallerService.CallHttp<Collection<SmsMessagesDto>>(async () => await _orderingProxy.GetSmsMessages(token), nameof(GetAllSmsMessagesAsync));

            // Each DTO is copied field by field into an SmsMessages model, in the DTO's order.
            return new ObservableCollection<SmsMessages>(smsMessages.Select(x => new SmsMessages(x.Id, x.ReadDate, x.Sender, x.SentDate, x.Text)));
        }

        public Task<DateTime?> SetMessageReadAsync(int messageId, bool readed, CancellationToken token)
        {
            // The readed flag is passed through, and the server's nullable date is returned from
            // the caller service's task without awaiting.
            return _httpClientCallerService.CallHttp<DateTime?>(async () => await _orderingProxy.SetSmsMessageAsReaded(messageId, readed, token), nameof(SetMessageReadAsync));
        }

        /// <summary>
        /// Starts the pulse only when the server reports unread messages, and returns without
        /// waiting for it to end, so a tab's refresh ends. Nothing here stops it.
        /// </summary>
        public async Task IsUnreadSmsMessagesAnimation(CancellationToken token)
        {
            if (await IsUnreadSmsMessages(token))
            {
                _ = IndicateSmsMessages();
            }
        }

        public async Task<bool> IsUnreadSmsMessages(CancellationToken token)
        {
            // Returns false without any server call when the feature is off.
            if (_globalInformation.SystemSettings.IsSmsMessages)
            {
                return await _httpClientCallerService.CallHttp<bool>(async () => await _orderingProxy.IsUnreadSmsMessages(token), nameof(IsUnreadSmsMessages));
            }

            return false;
        }
    }
}
