/*
 * One GDPR info text, keyed by a GdprAddInfoType value.
 */
namespace MobilKredit.Symenex.Models
{
    public interface IGdprAdditionalInfoDto
    {
        GdprAddInfoType Id { get; set; }
        string Value { get; set; }
    }
}
