/*
 * Builds the 30-by-30 transparent images that show pictograms for menu items, through one static
 * template whose factory creates a new bound Image each time a view is requested.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MenuItem = MobilKredit.Models.MenuItem;

namespace MobilKredit.Views
{
	public partial class MenuPage : ContentPage
	{
		private static readonly BindingBase[] RowBindings =
		{
			new Binding(nameof(MenuItem.IsOrdered)),
			new Binding("."),
			new Binding("."),
			new Binding(nameof(MenuItem.MealAlt)),
			new Binding(nameof(MenuItem.MealAlt)),
			new Binding(nameof(MenuItem.UnorderableMessage)),
			new Binding(nameof(MenuItem.ColumnDescription)),
			new Binding(nameof(MenuItem.UnorderableMessage)),
			new Binding(nameof(MenuItem.PictogramsImageSource)),
			new Binding(nameof(MenuItem.PictogramsImageSource)),
			new Binding(nameof(MenuItem.ColumnPrice)),
			new Binding(nameof(MenuItem.UnorderableMessage)),
		};

		private static readonly DataTemplate PictogramTemplate = new DataTemplate(() =>
		{
			var image = new Image
			{
				HeightRequest = 30d,
				BackgroundColor = Color.Transparent,
				WidthRequest = 30d
			};
			// The "." path binds to the binding context itself, so each item given to this
			// template must work as an image source; OneTime reads it once and does not track
			// later changes.
			image.SetBinding(Image.SourceProperty, new Binding(".", BindingMode.OneTime));
			return image;
		});

		/// <summary>
		/// The template is shared by every MenuPage, but each call still returns a separate Image
		/// instance.
		/// </summary>
		private object CreatePictogramView() => PictogramTemplate.CreateContent();
	}
}
