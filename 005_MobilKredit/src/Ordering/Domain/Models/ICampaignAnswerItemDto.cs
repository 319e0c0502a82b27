/*
 * One campaign answer choice, made of its id and text.
 */
namespace Ordering.Domain.Models
{
    public interface ICampaignAnswerItemDto
    {
        int IdCampaignAnswerItem { get; set; }
        string Text { get; set; }
    }
}
