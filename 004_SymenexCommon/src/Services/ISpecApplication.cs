/*
 * Contract for platform-specific device operations called from shared code. It covers screen size,
 * restart and shutdown, OS version, email, calendar entries, light, tones and an HTTP handler,
 * plus an API key and context supplied through Initialize.
 */
using System;
using System.Net.Http;

namespace Symenex.Common.Services
{
    public interface ISpecApplication
    {
        int Height { get; }
        int Width { get; }
        void RestartApplication();
        void Shutdown();
        string GetOsVersion();
        void SendEmail(string titleAlert, string textAlert, string[] buttonAlert);
        void Initialize(string apiKey, object specContext);
        string ApiKey { get; }
        object SpecContext { get; }
        Tuple<string, bool> AddToCalendar(string title, string location, DateTime datum);
        bool TurnLight();
        void RingTonesSuccess(int time = 1000);
        void RingTonesUnSuccess(int time = 1000);
        HttpMessageHandler CreateHandler();
    }
}
