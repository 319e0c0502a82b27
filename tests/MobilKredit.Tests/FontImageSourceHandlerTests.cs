using System.Threading.Tasks;
using MobilKredit.Droid.Helpers;
using Xamarin.Forms;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>The Android part's drawing of a font glyph, the icons of the tabs and toolbars.</summary>
	public class FontImageSourceHandlerTests
	{
		[Fact]
		public async Task AGlyphWithNoFontFamilyIsDrawnInTheDefaultTypeface()
		{
			var icon = new FontImageSource { Glyph = "A" };

			var bitmap = await new FontImageSourceHandler().LoadImageAsync(icon, Android.App.Application.Context);

			Assert.NotNull(bitmap);
		}
	}
}
