/*
 * A XAML markup extension that looks up Text as a key in the resources of ResourceType, in the
 * platform's current culture, and optionally wraps the result with StringFormat.
 */
using Symenex.Common.Services;
using System;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symenex.Common.Extensions
{
	[ContentProperty("Text")]
	public class TranslateExtensionBase : IMarkupExtension
	{
		readonly CultureInfo ci;

		private const string ResourceId = "UsingResxLocalization.Resx.AppResources";

		public TranslateExtensionBase()
		{
			// An ILocalize implementation must be registered with DependencyService before
			// construction; each instance captures the culture once.
			ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
		}

		public string Text { get; set; }

		public string StringFormat { get; set; }

		public Type ResourceType { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null)
				return string.Empty;

			ResourceManager resmgr = new ResourceManager(ResourceType);

			var translation = resmgr.GetString(Text, ci);

			if (translation == null)
			{
				// HACK: returns the key, which GETS DISPLAYED TO THE USER
				translation = Text;
			}

			if (StringFormat != null)
			{
				// The translation fills placeholder {0}; for example, the format "{0}:" with
				// "Name" gives "Name:".
				translation = string.Format(StringFormat, translation);
			}

			return translation;
		}
	}
}
