/*
 * Builds the orders list's group headers as centred labels showing each group's Key, with sizes
 * read from resources when each header is made and colours bound to dynamic resources.
 */
using Prism.Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MobilKredit.Models;

namespace MobilKredit.Views
{    
    public partial class OrdersPage : ContentPage
    {
        private DataTemplate CreateGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "Key");
                // The cast requires this resource to be a double.
                label.HeightRequest = (double)GetStaticResource("GroupHeaderHeight");
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.SetDynamicResource(Label.TextColorProperty, "GroupHeaderTextColor");
                label.FontSize = (double)GetStaticResource("MediumFont");
                label.SetDynamicResource(VisualElement.BackgroundColorProperty, "GroupHeaderColor");
                return label;
            });
        }

        private object GetStaticResource(string key)
        {
            // The page's own resources take precedence; otherwise the application dictionary is
            // used, and its indexer throws if the key is absent there too.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
