namespace MobilKredit.Dependencies
{
    /// <summary>
    /// Platform service for work that Xamarin.Forms cannot do on its own.
    /// </summary>
    public interface INativeServices
    {
        /// <summary>
        /// Restartovani aplikace mimo Xamarin.
        /// </summary>
        void RestartApp();
    }
}
