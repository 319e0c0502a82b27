/*
 * Holds a user's GDPR data for binding, filled by GdprService.GetGdprModelAsync from the proxy's
 * DTO. Although it derives from BindableBase, every property is a plain auto-property, so later
 * changes raise no notification.
 */
using System.Collections.Generic;
using MobilKredit.Symenex.Models;
using Prism.Mvvm;

namespace MobilKredit.Models
{
    public class GdprModel : BindableBase, IGdprModelDto
    {
        public bool HasPermission { get; set; }
        public bool ShowDetail { get; set; }
        public int ExpirationMonths { get; set; }
        public IEnumerable<IGdprAdditionalInfoDto> AdditionalInfo { get; set; }
        public string PersonalId { get; set; }
        public string BirthId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FirstLastName { get; set; }
        public string Degree { get; set; }
        public string DegreeAfterName { get; set; }
        public string LoginName { get; set; }
        public IEnumerable<string> Cards { get; set; }
        /// <summary>
        /// Comma-joined copy of Cards built by GdprService, empty when there are none; EmailPrint
        /// and PhonePrint are built the same way.
        /// </summary>
        public string CardsPrint { get; set; }
        public string AccountNumberPrefix { get; set; }
        public string AccountNumber { get; set; }
        public string AccountNumberBankCode { get; set; }
        /// <summary>
        /// Composed by GdprService from the three AccountNumber parts, for example
        /// "19-123456/0800".
        /// </summary>
        public string BankAccount { get; set; }
        public long? VariableSymbol { get; set; }
        public IEnumerable<string> Email { get; set; }
        public string EmailPrint { get; set; }
        public IEnumerable<string> Phone { get; set; }
        public string PhonePrint { get; set; }
    }
}
