/*
 * One extra GDPR value, keyed by a GdprAddInfoType.
 */
namespace MobilKredit.Symenex.Models
{
    public class GdprAdditionalInfo : IGdprAdditionalInfoDto
    {
        public GdprAddInfoType Id { get; set; }

        public string Value { get; set; }
    }
}
