/*
 * Holds the GDPR DisabledRevoke flag; the parameterless constructor leaves it false.
 */
namespace Ordering.Domain.Models
{
	public class GdprSettingsItemDto : IGdprSettingsItemDto
	{
		public GdprSettingsItemDto()
		{

		}

		public GdprSettingsItemDto(bool disabledRevoke)
		{
			DisabledRevoke = disabledRevoke;
		}

		public bool DisabledRevoke { get; set; }
	}
}
