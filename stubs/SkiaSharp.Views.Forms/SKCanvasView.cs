// Stand-in for SkiaSharp.Views.Forms' SKCanvasView: a view painted on a SkiaSharp surface of its size.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    /// <summary>
    /// Paints (OnPaintSurface) on a new raster surface of the view's size whenever it is
    /// invalidated or resized. The headless device lays nothing out, so a view without a size is
    /// painted at its requested size, else at 100 by 10. Picture keeps what was painted last, for
    /// the device's screen.
    /// </summary>
    public class SKCanvasView : View
    {
        public SKBitmap Picture { get; private set; }

        public void InvalidateSurface()
        {
            int Side(double size, double request, int fallback) => size > 0 ? (int)Math.Ceiling(size) : request > 0 ? (int)Math.Ceiling(request) : fallback;
            var info = new SKImageInfo(Side(Width, WidthRequest, 100), Side(Height, HeightRequest, 10));

            using (SKSurface surface = SKSurface.Create(info))
            {
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                using (SKImage image = surface.Snapshot())
                    Picture = SKBitmap.FromImage(image);
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
            => new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}
