/*
 * Holds the permission state from GetGdprPermissionAsync: whether permission exists, two origin
 * flags, a nullable time stamp, expiry in months, owner and concrete extra values.
 */
using System;
using System.Collections.Generic;

namespace MobilKredit.Symenex.Models
{
    public class GdprPermissionModelDto : IGdprPermissionModelDto
    {
        public bool HasPermission { get; set; }

        public bool IsOnline { get; set; }

        public bool IsFromStaff { get; set; }

        public DateTime? TimeStamp { get; set; }

        public IEnumerable<GdprAdditionalInfo> AdditionalInfo { get; set; }

        public int ExpirationMonths { get; set; }

        public string Owner { get; set; }
    }
}
