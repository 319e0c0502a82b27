/*
 * Holds constant analytics event name strings; only Language ends in a hyphen, so it reads as a
 * prefix for an appended value.
 */
namespace MobilKredit.Models
{
    public class AnalyticsTracker
    {
        public const string GdprCancelNutrition = "Gdpr-Cancel_WithEndNutririon";
        public const string GdprCancel = "Gdpr-Cancel";
        public const string GdprAccept = "Gdpr-Accept";
        public const string Language = @"Language-";
        public const string TaskCanceledException = @"Exception-TaskCanceledException";
    }
}
