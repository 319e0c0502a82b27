/*
 * One campaign question, with its id, text, a rating display flag, and canteen, date and meal info
 * objects.
 */
using System.ComponentModel.DataAnnotations;

namespace Ordering.Domain.Models
{
    public interface ICampaignQuestionItemDto
    {
        CampaignCanteenInfoItem CanteenInfo { get; set; }
        CampaignDateInfoItem DateInfo { get; set; }
        int IdCampaignQuestionItem { get; set; }
        CampaignMealInfoItem MealInfo { get; set; }
        bool RenderAsRating { get; set; }
        string Text { get; set; }
    }
}
