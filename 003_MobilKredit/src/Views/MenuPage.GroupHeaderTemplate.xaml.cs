/*
 * Builds the group-header template for the menu list: each header is a centered label bound to the
 * group's Heading, sized from static resources and coloured from dynamic resources.
 */
using MobilKredit.Models;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views {
    public partial class MenuPage : ContentPage {
        private DataTemplate CreateGroupHeaderTemplate() {
            // The factory runs for every group header, so each header gets its own label.
            return new DataTemplate(() => {
                var headerLabel = new Label();
                headerLabel.SetBinding(Label.TextProperty, nameof(MenuListView.Heading));
                // Height and font size are read once per label and must be doubles, or the cast
                // throws; the colours stay linked to their keys and follow later resource changes.
                headerLabel.HeightRequest = (double)FindStaticResource("GroupHeaderHeight");
                headerLabel.HorizontalTextAlignment = TextAlignment.Center;
                headerLabel.VerticalTextAlignment = TextAlignment.Center;
                headerLabel.SetDynamicResource(Label.TextColorProperty, "GroupHeaderTextColor");
                headerLabel.FontSize = (double)FindStaticResource("MediumFont");
                headerLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "GroupHeaderColor");
                return headerLabel;
            });
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's, and throws if neither has
        /// the key.
        /// </summary>
        private object FindStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value;
            }
            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value)) {
                return value;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
