using System;
using System.Net.Http;
using Android.Content;
using Android.OS;
using MobilKredit.Droid.Dependencies;
using Symenex.Common.Services;

namespace MobilKredit.Droid.Services
{
    /// <summary>
    /// The Android side of ISpecApplication. MainActivity calls Initialize with the API key and
    /// itself as the context.
    /// </summary>
    public class SpecApplication : ISpecApplication
    {
        public string ApiKey { get; private set; }

        public object SpecContext { get; private set; }

        private Context Context => SpecContext as Context ?? Android.App.Application.Context;

        public int Height => Context.Resources.DisplayMetrics.HeightPixels;

        public int Width => Context.Resources.DisplayMetrics.WidthPixels;

        public void Initialize(string apiKey, object specContext)
        {
            ApiKey = apiKey;
            SpecContext = specContext;
        }

        public string GetOsVersion()
        {
            return Build.VERSION.Release;
        }

        public void RestartApplication()
        {
            new NativeServices().RestartApp();
        }

        public void Shutdown()
        {
            MainActivity.Instance?.Finish();
        }

        /// <summary>
        /// Opens the mail app; without one, the alert made of the arguments is shown instead.
        /// </summary>
        public void SendEmail(string titleAlert, string textAlert, string[] buttonAlert)
        {
            try
            {
                Context.StartActivity(new Intent(Intent.ActionSendto, "mailto:"));
            }
            catch (ActivityNotFoundException)
            {
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert(titleAlert, textAlert, buttonAlert[0]);
            }
        }

        /// <summary>
        /// Opens the calendar app on a new event; fails (with no text of its own) when there is none.
        /// </summary>
        public Tuple<string, bool> AddToCalendar(string title, string location, DateTime datum)
        {
            var intent = new Intent(Intent.ActionInsert, "content://com.android.calendar/events")
                .PutExtra("title", title)
                .PutExtra("eventLocation", location)
                .PutExtra("beginTime", new DateTimeOffset(datum).ToUnixTimeMilliseconds().ToString())
                .PutExtra("allDay", "true");
            try
            {
                Context.StartActivity(intent);
                return Tuple.Create<string, bool>(null, true);
            }
            catch (ActivityNotFoundException)
            {
                return Tuple.Create<string, bool>(null, false);
            }
        }

        public HttpMessageHandler CreateHandler()
        {
            return new AndroidHttpClientHandler();
        }

        // The app calls none of these.
        public bool TurnLight() => throw new NotSupportedException();

        public void RingTonesSuccess(int time = 1000) => throw new NotSupportedException();

        public void RingTonesUnSuccess(int time = 1000) => throw new NotSupportedException();
    }
}
