/*
 * Personal data kept for a user under GDPR, together with permission and detail flags, expiration
 * months and additional info texts.
 */
using System.Collections.Generic;

namespace MobilKredit.Symenex.Models
{
    public interface IGdprModelDto
    {
        bool HasPermission { get; set; }
        bool ShowDetail { get; set; }
        int ExpirationMonths { get; set; }
        IEnumerable<IGdprAdditionalInfoDto> AdditionalInfo { get; set; }
        string PersonalId { get; set; }
        string BirthId { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Degree { get; set; }
        string DegreeAfterName { get; set; }
        string LoginName { get; set; }
        /// <summary>
        /// Cards, Email and Phone are sequences, so one user may have several of each.
        /// </summary>
        IEnumerable<string> Cards { get; set; }
        string AccountNumberPrefix { get; set; }
        string AccountNumber { get; set; }
        string AccountNumberBankCode { get; set; }
        /// <summary>
        /// VariableSymbol is a nullable number, while the bank account parts are strings.
        /// </summary>
        long? VariableSymbol { get; set; }
        IEnumerable<string> Email { get; set; }
        IEnumerable<string> Phone { get; set; }
    }
}
