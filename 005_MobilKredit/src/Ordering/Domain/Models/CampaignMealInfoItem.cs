/*
 * Meal kind and meal alternative codes, each paired with its description.
 */
namespace Ordering.Domain.Models
{
	public class CampaignMealInfoItem
	{
		public short MealKind { get; set; }
		public string MealKindDescription { get; set; }
		public short MealAlt { get; set; }
		public string MealAltDescription { get; set; }
	}
}
