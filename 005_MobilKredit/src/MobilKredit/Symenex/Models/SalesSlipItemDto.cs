/*
 * Plain settable implementation of ISalesSlipItemDto with no logic of its own.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public class SalesSlipItemDto : ISalesSlipItemDto
    {
        public int SalesSlipId { get; set; }
        public int AccountBalanceId { get; set; }
        public short AppInstallationId { get; set; }
        /// <summary>
        /// AppInstallatioName keeps the interface's spelling; renaming it only here would break the
        /// implicit interface implementation.
        /// </summary>
        public string AppInstallatioName { get; set; }
        public bool ManualLogin { get; set; }
        public long SalesSlipNumber { get; set; }
        public DateTime TimeStamp { get; set; }
        public DateTime SaleTime { get; set; }
    }
}
