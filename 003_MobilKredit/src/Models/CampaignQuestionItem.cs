/*
 * Bindable campaign question holding its answers and optional canteen, date and meal context. Only
 * IsVisibleSelected and Answers raise change notifications; the other properties are plain. The
 * two computed properties, MealInfoDescription and IconRating, are recalculated on each read and
 * raise no notification when MealInfo or RenderAsRating change.
 */
using Ordering.Domain.Models;
using Prism.Mvvm;
using Xamarin.Forms;

namespace MobilKredit.Models
{
    public class CampaignQuestionItem : BindableBase, ICampaignQuestionItemDto
    {
        private bool _isVisibleSelected;

        /// <summary>
        /// Leaves every property at its default, so Answers and the info items are null and
        /// RenderAsRating is false.
        /// </summary>
        public CampaignQuestionItem() {}

        public CampaignQuestionItem(
            int idCampaignQuestionItem,
            CampaignAnswerItem[] answers,
            string text,
            bool renderAsRating,
            CampaignCanteenInfoItem canteenInfo,
            CampaignDateInfoItem dateInfo,
            CampaignMealInfoItem mealInfo)
        {
            IdCampaignQuestionItem = idCampaignQuestionItem;
            Answers = answers;
            Text = text;
            RenderAsRating = renderAsRating;
            CanteenInfo = canteenInfo;
            DateInfo = dateInfo;
            MealInfo = mealInfo;
            // The field is already false by default, and SetProperty raises no notification when
            // the value is unchanged, so this assignment has no visible effect.
            IsVisibleSelected = false;
        }

        public bool IsVisibleSelected
        {
            get => _isVisibleSelected;
            set => SetProperty(ref _isVisibleSelected, value);
        }

        /// <inheritdoc />
        public int IdCampaignQuestionItem { get; set; }

        private CampaignAnswerItem[] _answers;
        /// <inheritdoc />
        public CampaignAnswerItem[] Answers {
            get => _answers;
            set => SetProperty(ref _answers, value);
        }

        /// <inheritdoc />
        public int SelectAnswer { get; set; }

        /// <inheritdoc />
        public string Text { get; set; }

        /// <inheritdoc />
        public bool RenderAsRating { get; set; }

        /// <inheritdoc />
        public CampaignCanteenInfoItem CanteenInfo { get; set; }

        /// <inheritdoc />
        public CampaignDateInfoItem DateInfo { get; set; }

        /// <inheritdoc />
        public CampaignMealInfoItem MealInfo { get; set; }

        /// <summary>
        /// Render the meal info with word description
        /// </summary>
        public string MealInfoDescription => MealInfo is null
            ? null
            : MealInfo.MealKindDescription + ": " + MealInfo.MealAltDescription;

        /// <summary>
        /// Loads an embedded resource on every read and returns a new ImageSource each time: the
        /// first resource when RenderAsRating is true, the second otherwise.
        /// </summary>
        public ImageSource IconRating => RenderAsRating
            ? ImageSource.FromResource("MobilKredit.Assests.HalfStar.png")
            : ImageSource.FromResource("MobilKredit.Assests.CheckCircleO.png");
    }
}
