/*
 * Lets a tabbed page take its tabs from a bindable list. Setting or binding ChildrenList to a new
 * value calls UpdateList, which rebuilds Children from that list's items in order.
 */
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobilKredit.Views.Custom
{
    public class ChildBindableTabbedPage : TabbedPage
    {
        #region Bindable Property : ChildrenList
        public static BindableProperty ChildrenListProperty = BindableProperty.Create("ChildrenList", typeof(IList), typeof(ChildBindableTabbedPage), new List<Page>(), BindingMode.OneWay, propertyChanged: UpdateList);
        public IList ChildrenList
        {
            get { return (IList)GetValue(ChildrenListProperty); }
            set { SetValue(ChildrenListProperty, value); }
        }

        private static void UpdateList(BindableObject bindable, object oldvalue, object newvalue)
        {
            var tabbedPage = bindable as ChildBindableTabbedPage;
            if (tabbedPage != null)
            {
                // Clearing first makes each new list replace the current tabs instead of adding to
                // them, and a null or non-IList value leaves the page with no tabs.
                tabbedPage.Children.Clear();
                var values = newvalue as IList;
                if (values != null)
                {
                    foreach (var value in values)
                    {
                        // Every item must be a Page, or this cast throws.
                        tabbedPage.Children.Add((Page)value);
                    }
                }
            }
        }
        #endregion

    }
}
