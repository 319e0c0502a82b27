/*
 * Holds one answer option of a campaign question, an id and display text, set in the constructor
 * and writable afterwards.
 */
namespace Ordering.Domain.Models
{
	public class CampaignAnswerItemDto: ICampaignAnswerItemDto
	{
		public CampaignAnswerItemDto(int idCampaignAnswerItem, string text)
		{
			IdCampaignAnswerItem = idCampaignAnswerItem;
			Text = text;
		}

		public int IdCampaignAnswerItem { get; set; }
		public string Text { get; set; }
	}
}
