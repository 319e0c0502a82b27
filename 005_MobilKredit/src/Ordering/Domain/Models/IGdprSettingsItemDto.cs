/*
 * GDPR settings that hold a single flag named DisabledRevoke.
 */
namespace Ordering.Domain.Models
{
    public interface IGdprSettingsItemDto
    {
        bool DisabledRevoke { get; set; }
    }
}
