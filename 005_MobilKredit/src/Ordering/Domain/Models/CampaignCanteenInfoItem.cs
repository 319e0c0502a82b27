/*
 * Identifies the canteen a campaign question refers to, by id and description.
 */
namespace Ordering.Domain.Models
{
	public class CampaignCanteenInfoItem
	{
		public short IdCanteen { get; set; }
		public string CanteenDescription { get; set; }
		
	}
}
