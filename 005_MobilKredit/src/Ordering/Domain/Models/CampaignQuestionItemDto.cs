/*
 * Describes one campaign question: id, text, answer options, whether it renders as a rating, and
 * canteen, date and meal context objects.
 */
namespace Ordering.Domain.Models
{
	public class CampaignQuestionItemDto: ICampaignQuestionItemDto
	{
		public int IdCampaignQuestionItem { get; set; }
		public CampaignAnswerItemDto[] Answers { get; set; }
		public string Text { get; set; }
		public bool RenderAsRating { get; set; }
		public CampaignCanteenInfoItem CanteenInfo { get; set; }
		public CampaignDateInfoItem DateInfo { get; set; }
		public CampaignMealInfoItem MealInfo { get; set; }
	}
}
