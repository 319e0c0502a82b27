/*
 * Builds in code the row view for a list of campaign answers: a padded horizontal stack holding an
 * icon label and a text label, both bound to a CampaignAnswerItem. Tapping the row runs the item's
 * SelectCommand. The icon style comes from FindStaticResource, which checks the elements in
 * parentValues before the application resources.
 */
using MobilKredit.Models;
using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class RatingPage : ContentPage
    {
        private sealed partial class AnswerListRow
        {
            internal sealed partial class RowTemplate
            {
                internal object LoadDataTemplate()
                {
                    var stackLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Padding = new Thickness(10.0, 0.0, 10.0, 0.0)
                    };

                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(CampaignAnswerItem.SelectCommand));
                    // Binding to "." passes the whole bound item, so the command receives the
                    // tapped CampaignAnswerItem itself.
                    tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                    // The recognizer sits on the stack, so taps on either label or on the padding
                    // all select the row.
                    stackLayout.GestureRecognizers.Add(tapGestureRecognizer);

                    var iconLabel = new Label
                    {
                        VerticalOptions = LayoutOptions.Center
                    };
                    iconLabel.SetBinding(Label.TextProperty, nameof(CampaignAnswerItem.Icon));
                    // The style is looked up once, when the row is built. If the key is missing,
                    // or its value is not a Style, the label gets null and keeps the default
                    // style.
                    iconLabel.Style = FindStaticResource("CircleStyle") as Style;
                    iconLabel.SetBinding(Label.FontFamilyProperty, nameof(CampaignAnswerItem.FontFamily));
                    // A dynamic resource, so changing PrimaryTextColor1 later recolours rows
                    // already shown.
                    iconLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor1");
                    stackLayout.Children.Add(iconLabel);

                    var textLabel = new Label
                    {
                        VerticalOptions = LayoutOptions.Center
                    };
                    textLabel.SetBinding(Label.TextProperty, nameof(CampaignAnswerItem.Text));
                    textLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor1");
                    stackLayout.Children.Add(textLabel);

                    return stackLayout;
                }

                private object FindStaticResource(string key)
                {
                    if (parentValues != null)
                    {
                        // The first entry whose resources hold the key wins. Entries that are not
                        // VisualElements are skipped.
                        foreach (var parent in parentValues)
                        {
                            if (parent is VisualElement element
                                && element.Resources != null
                                && element.Resources.TryGetValue(key, out var value))
                            {
                                return value;
                            }
                        }
                    }

                    // The application resources are the fallback, used only when no entry in
                    // parentValues holds the key.
                    var application = Application.Current;
                    if (application?.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
                    {
                        return applicationValue;
                    }

                    return null;
                }
            }
        }
    }
}
