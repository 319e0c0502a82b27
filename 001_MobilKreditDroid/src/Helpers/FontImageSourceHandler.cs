/*
 * Renders a FontImageSource glyph into an Android bitmap so font icons can be shown wherever
 * Xamarin.Forms expects an image. The text size is converted from device-independent units, the
 * typeface is looked up in a static cache shared by all instances and calls, and the bitmap is
 * sized from the measured glyph. The cache is filled lazily, one family at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportImageSourceHandler(typeof(FontImageSource), typeof(MobilKredit.Droid.Helpers.FontImageSourceHandler))]
namespace MobilKredit.Droid.Helpers
{
    public sealed class FontImageSourceHandler : IImageSourceHandler
    {
        /// <summary>
        /// Returns null for any source that is not a FontImageSource.
        /// </summary>
        public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
        {
            Bitmap image = null;

            if (imagesource is FontImageSource fontsource)
            {
                var paint = new Paint
                {
                    TextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)fontsource.Size, context.Resources.DisplayMetrics),
                    Color = fontsource.Color != Color.Default ? fontsource.Color.ToAndroid() : Color.White.ToAndroid(),
                    TextAlign = Paint.Align.Left,
                    AntiAlias = true
                };

                // The semaphore serialises cache access, since Dictionary is not safe for
                // concurrent writers; each family is resolved once, and an unset family keeps
                // the default typeface.
                await _semaphoreSlim.WaitAsync();
                Typeface typeface = Typeface.Default;
                try
                {
                    // On a cache miss TryGetValue leaves typeface null, so it has to be reassigned
                    // from ToTypeFace before it is cached.
                    if (fontsource.FontFamily != null && !_typefaceCache.TryGetValue(fontsource.FontFamily, out typeface))
                    {
                        typeface = FontExtensions.ToTypeFace(fontsource.FontFamily);
                        _typefaceCache.Add(fontsource.FontFamily, typeface);
                    }
                }
                finally
                {
                    _semaphoreSlim.Release();
                }

                paint.SetTypeface(typeface);

                var width = (int)(paint.MeasureText(fontsource.Glyph) + 0.5f); // round
                // Ascent is negative above the baseline, so it is negated; for example, ascent
                // -18.3 gives baseline 18, and descent 4.8 then gives height (int)(18 + 4.8 + 0.5)
                // = 23.
                var baseline = (int)(-paint.Ascent() + 0.5f); // round
                var height = (int)(baseline + paint.Descent() + 0.5f); // round

                image = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                var canvas = new Canvas(image);
                // Drawing at x 0 matches the left alignment, and the glyph sits on the computed
                // baseline so its ascenders and descenders fit inside the bitmap.
                canvas.DrawText(fontsource.Glyph, 0, baseline, paint);
            }

            return image;
        }

        private static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        private static Dictionary<string, Typeface> _typefaceCache = new Dictionary<string, Typeface>();
    }
}
