/*
 * Fetches rating campaign questions from the server, caches their DTOs in Campaign, and returns
 * them as question items with their answers. Answers are sent back one question at a time through
 * SetAnswerAsync. Every request goes through HttpClientCallerService.CallHttp, tagged with the
 * method name.
 */
using MobilKredit.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MobilKredit.Symenex.Services;
using Ordering.Domain.Models;

namespace MobilKredit.Services
{
    public class RatingService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly IGlobalInformation _globalInfo;
        private readonly HttpClientCallerService _httpClientCallerService;

        public RatingService(IOrderingProxy orderingProxy, IGlobalInformation globalInfo, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _globalInfo = globalInfo;
            _httpClientCallerService = httpClientCallerService;

            Campaign = new Collection<CampaignQuestionItemDto>();
        }

        #region [ Cache Data ]

        /// <summary>
        /// Holds the DTOs from the latest GetAllCampaignAsync call and stays empty until that call
        /// runs; it can be read from outside the class but only set here.
        /// </summary>
        public Collection<CampaignQuestionItemDto> Campaign { get; private set; }

        /// <summary>
        /// Maps each answer DTO to an id-and-text item, keeping the order of the array.
        /// </summary>
        private CampaignAnswerItem[] InitAnswers(CampaignAnswerItemDto[] listAnswer)
        {
            return listAnswer.Select(x => new CampaignAnswerItem(x.IdCampaignAnswerItem, x.Text)).ToArray();
        }

        #endregion


        #region [ Rating ]


        public async Task<IEnumerable<CampaignQuestionItem>> GetAllCampaignAsync(CancellationToken token)
        {
            Campaign = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetCampaignsAllAsync(token), nameof(GetAllCampaignAsync));

            // Each question is mapped together with its answers through InitAnswers. ToList
            // materializes the result, so the returned collection is a snapshot that does not
            // follow later replacements of Campaign.
            return new ObservableCollection<CampaignQuestionItem>(Campaign.Select(x => new CampaignQuestionItem(x.IdCampaignQuestionItem, InitAnswers(x.Answers), x.Text, x.RenderAsRating, x.CanteenInfo, x.DateInfo, x.MealInfo)).ToList());
        }

        /// <summary>
        /// Posts a single answer for a question; whatever happens on the server, the returned task
        /// always yields null.
        /// </summary>
        public async Task<CampaignQuestionItem> SetAnswerAsync(int idQuestion, int answer, CancellationToken token)
        {
            var campaignOld = Campaign.FirstOrDefault(x => x.IdCampaignQuestionItem == idQuestion);
            await _httpClientCallerService.CallHttp(async () => await _orderingProxy.SetAnswerAsync(idQuestion, answer, token), nameof(SetAnswerAsync));

            return null;
        }

        #endregion
    }
}
