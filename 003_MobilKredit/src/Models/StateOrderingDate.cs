namespace MobilKredit.Models
{
    /// <summary>
    /// The server's state of an ordering date (OrderingDate.Stav); only Allow shows the menu.
    /// </summary>
    public enum StateOrderingDate : short
    {
        NotAllow = 0,
        Allow = 1,
        NotAllowNotFoundMenu = 2,
        NotConfirmedNotCeller = 3,
        NotConfirmedButCeller = 4
    }
}
