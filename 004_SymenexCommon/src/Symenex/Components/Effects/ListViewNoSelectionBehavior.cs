/*
 * A behavior that clears a ListView's selection each time an item is selected, so rows do not stay
 * selected.
 */
using Symenex.Common.Extensions;
using Xamarin.Forms;

namespace Symenex.Components.Effects
{
    public class ListViewNoSelectionBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView listview)
        {
            listview.ItemSelected += this.OnItemSelected;
            base.OnAttachedTo(listview);
        }

        protected override void OnDetachingFrom(ListView listview)
        {
            listview.ItemSelected -= this.OnItemSelected;
            base.OnDetachingFrom(listview);
        }

        /// <summary>
        /// Setting null raises ItemSelected once more with a null item; assigning null again
        /// changes nothing, so it goes no further.
        /// </summary>
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
