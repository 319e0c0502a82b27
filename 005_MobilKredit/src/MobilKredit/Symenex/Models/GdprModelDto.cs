/*
 * Holds the personal data set returned by GetGdprModelAsync: permission and detail flags, expiry
 * in months, identity and name fields, login, bank account parts and contacts. Cards, Email and
 * Phone are sequences, so one person can hold several of each, and VariableSymbol may be null.
 * AdditionalInfo is declared by interface, unlike GdprPermissionModelDto, which uses the concrete
 * GdprAdditionalInfo.
 */
using System.Collections.Generic;

namespace MobilKredit.Symenex.Models
{
    public class GdprModelDto : IGdprModelDto
    {
        public bool HasPermission { get; set; }

        public bool ShowDetail { get; set; }

        public int ExpirationMonths { get; set; }

        public IEnumerable<IGdprAdditionalInfoDto> AdditionalInfo { get; set; }

        public string PersonalId { get; set; }

        public string BirthId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Degree { get; set; }

        public string DegreeAfterName { get; set; }

        public string LoginName { get; set; }

        public IEnumerable<string> Cards { get; set; }
        
        public string AccountNumberPrefix { get; set; }

        public string AccountNumber { get; set; }

        public string AccountNumberBankCode { get; set; }

        public long? VariableSymbol { get; set; }

        public IEnumerable<string> Email { get; set; }

        public IEnumerable<string> Phone { get; set; }

    }
}
