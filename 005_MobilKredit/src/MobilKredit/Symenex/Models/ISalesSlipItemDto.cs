/*
 * One sales slip: its id and number, sale time and timestamp, linked account balance id, app
 * installation and a manual login flag.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public interface ISalesSlipItemDto
    {
        int AccountBalanceId { get; set; }
        string AppInstallatioName { get; set; }
        short AppInstallationId { get; set; }
        bool ManualLogin { get; set; }
        int SalesSlipId { get; set; }
        long SalesSlipNumber { get; set; }
        DateTime SaleTime { get; set; }
        DateTime TimeStamp { get; set; }
    }
}
