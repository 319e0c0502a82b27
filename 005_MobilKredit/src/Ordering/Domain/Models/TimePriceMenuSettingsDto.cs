/*
 * A From and To window kept as two unparsed strings.
 */
namespace Ordering.Domain.Models
{
	public class TimePriceMenuSettingsDto
	{
		public string From { get; set; }
		public string To { get; set; }
	}
}
