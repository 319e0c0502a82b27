namespace MobilKredit.ViewModels
{
    /// <summary>
    /// Names of the pages navigated to by name, used through nameof.
    /// </summary>
    public enum Pages
    {
        ProviderListPage,
        OtherProviderPage,
        HowToLoginPage,
        LoginPage,
        AboutPage,
        LoginManagePage
    }
}
