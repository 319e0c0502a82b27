using System;
using System.Resources;
using Symenex.Common.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Extensions
{
    /// <summary>
    /// Class for translating text into the culture that ILocalize reports
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtensionBase : IMarkupExtension
    {
        #region Constructors

        private readonly System.Globalization.CultureInfo ci;
        private const string ResourceId = "UsingResxLocalization.Resx.AppResources";

        public TranslateExtensionBase()
        {
            // The culture is read once, in the constructor, so each extension instance keeps the
            // language that was current when it was created.
            ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
        }

        #endregion

        #region Properties

        /// <summary>
        ///  Text used to translate
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Format of text
        /// </summary>
        public string StringFormat { get; set; }

        /// <summary>
        /// Type of resource
        /// </summary>
        public Type ResourceType { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Translate text
        /// Called when binding context on BeginInit (Only Text property needs to be specified)
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A missing key yields an empty string, so nothing is looked up and the label shows
            // blank.
            if (Text == null)
                return string.Empty;
            var resx = new ResourceManager(ResourceType);

            var translation = resx.GetString(Text, ci);
            // When no resource matches the key, the key itself is shown, so an untranslated label
            // shows its key.
            if (translation == null)
            {
                translation = Text;
            }

            if (StringFormat != null)
            {
                // The translation fills the first placeholder, e.g. format "{0}:" with "Name"
                // gives "Name:".
                translation = string.Format(StringFormat, translation);
            }

            return translation;
        }

        #endregion
    }

    public class TranslateExtension : TranslateExtensionBase
    {
        public TranslateExtension()
        {
            // Fixes the resource type, so in XAML only Text needs to be set.
            ResourceType = typeof(Resources.MobilKredit);
        }
    }
}
