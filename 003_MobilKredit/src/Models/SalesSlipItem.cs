/*
 * Record of one sales slip: its ids, the app installation that issued it, whether the login was
 * manual, the slip number, a timestamp and the sale time. Every field is set by the constructor
 * and stays publicly settable.
 */
using MobilKredit.Symenex.Models;
using System;

namespace MobilKredit.Models
{
    public class SalesSlipItem : ISalesSlipItemDto
    {
        /// <summary>
        /// Arguments are copied unchanged; both DateTime values keep whatever Kind they arrive
        /// with.
        /// </summary>
        public SalesSlipItem(
            int salesSlipId,
            int accountBalanceId,
            short appInstallationId,
            string appInstallatioName,
            bool manualLogin,
            long salesSlipNumber,
            DateTime timeStamp,
            DateTime saleTime)
        {
            SalesSlipId = salesSlipId;
            AccountBalanceId = accountBalanceId;
            AppInstallationId = appInstallationId;
            AppInstallatioName = appInstallatioName;
            ManualLogin = manualLogin;
            SalesSlipNumber = salesSlipNumber;
            TimeStamp = timeStamp;
            SaleTime = saleTime;
        }

        public int SalesSlipId { get; set; }

        public int AccountBalanceId { get; set; }

        public short AppInstallationId { get; set; }

        public string AppInstallatioName { get; set; }

        public bool ManualLogin { get; set; }

        public long SalesSlipNumber { get; set; }

        public DateTime TimeStamp { get; set; }

        public DateTime SaleTime { get; set; }
    }
}
