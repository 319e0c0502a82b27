/*
 * Clears a ListView's selection right after each item is selected, so taps register as events but
 * no row stays highlighted.
 */
using Xamarin.Forms;

namespace MobilKredit.Components.Effects
{
    public class ListViewNoSelectionBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView listview)
        {
            listview.ItemSelected += OnItemSelected;
            base.OnAttachedTo(listview);
        }

        protected override void OnDetachingFrom(ListView listview)
        {
            listview.ItemSelected -= OnItemSelected;
            base.OnDetachingFrom(listview);
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            ListView listview = (ListView)sender;
            // Clearing the selection here is what keeps rows unhighlighted; handlers that read
            // SelectedItem later see null.
            listview.SelectedItem = null;
        }
    }
}
