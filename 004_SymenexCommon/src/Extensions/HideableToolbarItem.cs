/*
 * A toolbar item that shows and hides itself by adding itself to, or removing itself from, the
 * ToolbarItems of the page held in Parent. Changes to IsVisible drive this through
 * OnIsVisibleChanged. The constructor also schedules one extra call, and nothing happens while
 * Parent is null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symenex.Common.Extensions
{
    public class HideableToolbarItem : ToolbarItem
    {
        public static BindableProperty ParentProperty =
            BindableProperty.Create(
                propertyName: nameof(Parent),
                returnType: typeof(ContentPage),
                declaringType: typeof(HideableToolbarItem),
                defaultValue: default(ContentPage),
                defaultBindingMode: BindingMode.OneWay
            );

        public ContentPage Parent
        {
            get { return (ContentPage)GetValue(ParentProperty); }
            set { SetValue(ParentProperty, value); }
        }


        public static BindableProperty IsVisibleProperty =
          BindableProperty.Create(
              propertyName: nameof(IsVisible),
              returnType: typeof(bool),
              declaringType: typeof(HideableToolbarItem),
              defaultValue: default(bool),
              defaultBindingMode: BindingMode.OneWay,
              propertyChanged: (bindable, oldvalue, newvalue) => OnIsVisibleChanged(bindable, (bool)oldvalue, (bool)newvalue)
          );


        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public HideableToolbarItem()
        {
            InitVisibility();
        }

        /// <summary>
        /// Fire-and-forget. After 100 ms it re-applies the current IsVisible, because a value equal
        /// to the false default never raises propertyChanged and Parent may be assigned after
        /// IsVisible. If Parent is still null then, nothing changes.
        /// </summary>
        private async void InitVisibility()
        {
            await Task.Delay(100);
            OnIsVisibleChanged(this, false, this.IsVisible);
        }

        private static void OnIsVisibleChanged(BindableObject bindable, bool oldvalue, bool newvalue)
        {
            var item = bindable as HideableToolbarItem;

            if (item.Parent == null) return;
            IList<ToolbarItem> toolbarItems = item.Parent.ToolbarItems;

            // The Contains checks keep the item from being added twice or removed when absent.
            if (newvalue == true && !toolbarItems.Contains(item))
            {
                toolbarItems.Add(item);
            }
            else if (newvalue == false && toolbarItems.Contains(item))
            {
                toolbarItems.Remove(item);
            }
        }
    }
}
