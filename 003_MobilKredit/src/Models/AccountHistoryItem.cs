/*
 * Describes one row of account history, with every value taken in the constructor and kept in
 * settable properties. Three read-only properties format amounts for display as the current
 * culture's "n2" number, then a space, then CurrencySymbol.
 */
using System;
using MobilKredit.Symenex.Models;

namespace MobilKredit.Models
{
    public class AccountHistoryItem : IAccountHistoryItemDto
    {
        public AccountHistoryItem(
            AccountHistoryItemType itemType,
            DateTime date,
            DateTime? actionDateTime,
            string actionDescription,
            string actionLocation,
            string canteenDescription,
            string currencySymbol,
            decimal deposit,
            decimal accountMovement,
            string total)
        {
            ItemType = itemType;
            Date = date;
            ActionDateTime = actionDateTime;
            ActionDescription = actionDescription;
            ActionLocation = actionLocation;
            CanteenDescription = canteenDescription;
            CurrencySymbol = currencySymbol;
            Deposit = deposit;
            AccountMovement = accountMovement;
            Total = total;
        }

        /// <inheritdoc />
        public AccountHistoryItemType ItemType { get; set; }

        /// <inheritdoc />
        public DateTime Date { get; set; }

        /// <inheritdoc />
        public DateTime? ActionDateTime { get; set; }

        /// <inheritdoc />
        public string ActionDescription { get; set; }

        /// <inheritdoc />
        public string ActionLocation { get; set; }

        /// <inheritdoc />
        public string CanteenDescription { get; set; }

        /// <inheritdoc />
        public string CurrencySymbol { get; set; }

        /// <inheritdoc />
        public decimal Deposit { get; set; }

        /// <inheritdoc />
        public decimal AccountMovement { get; set; }

        /// <inheritdoc />
        public string Total { get; set; }

        /// <summary>
        /// Shows Deposit unless it is exactly zero, and AccountMovement in that case. With Deposit
        /// 0, AccountMovement -12.5 and symbol EUR this gives "-12.50 EUR". With Deposit 100 it
        /// gives "100.00 EUR", whatever AccountMovement holds.
        /// </summary>
        public string HistoryTransaction => (Deposit == 0 ? AccountMovement : Deposit).ToString("n2") + " " + CurrencySymbol;

        /// <summary>
        /// Same format as HistoryTransaction but always uses AccountMovement; a null CurrencySymbol
        /// leaves just the number and a trailing space.
        /// </summary>
        public string AccountMovementWithSymbol => AccountMovement.ToString("n2") + " " + CurrencySymbol;

        public string DepositWithSymbol => Deposit.ToString("n2") + " " + CurrencySymbol;
    }
}
