/*
 * Draws a horizontal gradient from ColorFrom to ColorTo across the whole canvas with SkiaSharp.
 * Each change to either bindable color calls the shared static handler, which invalidates the
 * surface. The next OnPaintSurface then clears the canvas and repaints the gradient, so the bar
 * always shows the current colors.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace MobilKredit.Components
{
    public class GradientBar : SKCanvasView
    {
        #region properties

        public static readonly BindableProperty ColorFromProperty =
            BindableProperty.Create(nameof(ColorFrom), typeof(Color), typeof(GradientBar), Color.Yellow, propertyChanged: OnPropertyChanged);

        public static readonly BindableProperty ColorToProperty =
            BindableProperty.Create(nameof(ColorTo), typeof(Color), typeof(GradientBar), Color.Orange, propertyChanged: OnPropertyChanged);

        public Color ColorFrom
        {
            get { return (Color)GetValue(ColorFromProperty); }
            set { SetValue(ColorFromProperty, value); }
        }

        public Color ColorTo
        {
            get { return (Color)GetValue(ColorToProperty); }
            set { SetValue(ColorToProperty, value); }
        }

        #endregion properties

        /// <summary>
        /// Shared by both color properties; InvalidateSurface only schedules a repaint, and the
        /// drawing happens in OnPaintSurface.
        /// </summary>
        private static void OnPropertyChanged(BindableObject bindable, object oldVal, object newVal)
        {
            var element = bindable as GradientBar;
            element?.InvalidateSurface();
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs args)
        {
            base.OnPaintSurface(args);

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;

            SKCanvas canvas = surface.Canvas;
            // Clearing first drops the previous frame's pixels, so an old gradient does not show
            // through.
            canvas.Clear();
            canvas.Save();

            using (var paint = new SKPaint())
            {
                // Uses the surface size in pixels from args.Info rather than the view's layout
                // units, so the rectangle fills the real canvas.
                float width = info.Width;
                float height = info.Height;

                var rect = new SKRect(0, 0, width, height);
                // The gradient runs from the left edge to the right edge at the same y. Clamp
                // keeps the end colors outside that span, and null positions spread the two colors
                // evenly.
                paint.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(0, 0),
                    new SKPoint(width, 0),
                    new[] { ColorFrom.ToSKColor(), ColorTo.ToSKColor() },
                    null,
                    SKShaderTileMode.Clamp);
                paint.Style = SKPaintStyle.Fill;
                canvas.DrawRect(rect, paint);
            }

            canvas.Restore();
        }
    }
}
