/*
 * XAML markup extension that turns its Source string into an image loaded from an embedded
 * resource.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Extensions
{
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A missing Source yields a null image rather than an error.
            if (Source is null)
            {
                return null;
            }

            // The cast picks the overload that takes an Assembly; passing null leaves the choice
            // of assembly to Xamarin.Forms.
            return ImageSource.FromResource(Source, (Assembly)null);
        }
    }
}
