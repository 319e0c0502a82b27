/*
 * Builds the view for each rating answer: a 45-wide label showing the item's icon text in its
 * font, which runs the item's select command with the item when tapped.
 */
using MobilKredit.Models;
using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class RatingPage : ContentPage
    {
        private DataTemplate CreateAnswerTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label { WidthRequest = 45d };
                label.SetBinding(Label.TextProperty, nameof(CampaignAnswerItem.Icon));
                label.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor1");
                // FindStyle returns null when the key is missing, and the label then keeps its
                // default style.
                label.Style = FindStyle("StarStyle");
                label.SetBinding(Label.FontFamilyProperty, nameof(CampaignAnswerItem.FontFamily));

                var tap = new TapGestureRecognizer();
                // The "." path binds the parameter to the item itself, so the command learns which
                // answer was tapped.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CampaignAnswerItem.SelectCommand));
                label.GestureRecognizers.Add(tap);

                return label;
            });
        }

        private Style FindStyle(string key)
        {
            object value;
            // Page resources take precedence. A non-Style value under the key yields null rather
            // than falling through to the application's resources.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
