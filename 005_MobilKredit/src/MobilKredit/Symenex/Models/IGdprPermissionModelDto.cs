/*
 * State of a user's GDPR permission: whether it is held, online and staff flags, timestamp, owner,
 * expiration months and info texts.
 */
using System;
using System.Collections.Generic;

namespace MobilKredit.Symenex.Models
{
    public interface IGdprPermissionModelDto
    {
        bool HasPermission { get; set; }
        bool IsOnline { get; set; }
        bool IsFromStaff { get; set; }
        DateTime? TimeStamp { get; set; }
        /// <summary>
        /// Unlike IGdprModelDto, this uses the concrete GdprAdditionalInfo type.
        /// </summary>
        IEnumerable<GdprAdditionalInfo> AdditionalInfo { get; set; }
        int ExpirationMonths { get; set; }
        string Owner { get; set; }
    }
}
