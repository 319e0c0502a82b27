using MobilKredit.Models;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobilKredit.Components
{
    public class StackPanelListComponent : ScrollView
    {
        #region properties

        /// <summary>
        /// Inner stack that holds the generated views; it is the ScrollView's only content.
        /// </summary>
        private StackLayout _itemsStack;

        public StackPanelListComponent()
        {
            Orientation = ScrollOrientation.Horizontal;

            _itemsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            Content = _itemsStack;
        }

        /// <summary>
        /// Exposes the inner stack's children, not the ScrollView's own content.
        /// </summary>
        public IList<View> Children
        {
            get => _itemsStack.Children;
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(StackPanelListComponent), default(IList), BindingMode.TwoWay,
                propertyChanged: (bindableObject, oldValue, newValue) =>
                    ((StackPanelListComponent)bindableObject).ItemsSourceChanged(bindableObject, (IList)oldValue, (IList)newValue));

        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate { get; set; }

        #endregion properties

        private void ItemsSourceChanged(BindableObject bindable, IList oldValue, IList newValue)
        {
            // A null list returns before clearing, so the views built from the previous list stay
            // on screen.
            if (ItemsSource == null)
            {
                return;
            }

            // The bindable here is this instance, so the inner stack's direction follows whatever
            // Orientation is set when the list arrives.
            StackPanelListComponent stackView = bindable as StackPanelListComponent;
            if (stackView != null)
            {
                switch (stackView.Orientation)
                {
                    case ScrollOrientation.Horizontal:
                        _itemsStack.Orientation = StackOrientation.Horizontal;
                        break;

                    case ScrollOrientation.Vertical:
                        _itemsStack.Orientation = StackOrientation.Vertical;
                        break;

                    default:
                        break;
                }
            }

            // Every assignment rebuilds all views from scratch; no view is reused.
            _itemsStack.Children.Clear();
            foreach (var item in newValue)
            {
                switch (item)
                {
                    case ImageSource image:
                        SetImage(image);
                        break;

                    case CampaignAnswerItem campaignAnswerItem:
                        SetCampaignAnswerItem(campaignAnswerItem);
                        break;

                    // Items of any other type get no view at all, so the child count can be lower
                    // than the list count.
                    default:
                        continue;
                }
            }
        }

        private void SetImage(ImageSource image)
        {
            // ItemTemplate must be set before ItemsSource is assigned, or CreateContent is called
            // on null and throws.
            View view = (View)ItemTemplate.CreateContent();
            if (view != null)
            {
                view.BindingContext = image;
            }
            _itemsStack.Children.Add(view);
        }

        private void SetCampaignAnswerItem(CampaignAnswerItem campaignAnswerItem)
        {
            View view = (View)ItemTemplate.CreateContent();
            if (view != null)
            {
                view.BindingContext = campaignAnswerItem;
            }
            _itemsStack.Children.Add(view);
        }
    }
}
