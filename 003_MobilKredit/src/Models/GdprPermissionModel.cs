/*
 * Plain settable record of a user's GDPR consent: whether permission is given, whether it came
 * online or from staff, a timestamp, expiry in months, owner and extra info, exposed as
 * IGdprPermissionModelDto.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Services;
using System;
using System.Collections.Generic;

namespace MobilKredit.Models
{
    public class GdprPermissionModel : IGdprPermissionModelDto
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
