// Stands in for Android.Graphics (colours, paint, typefaces, bitmaps, canvas, colour filters, drawables) and Android.Util's dimensions, drawn with SkiaSharp.
using SkiaSharp;

namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
	}

	public sealed class DisplayMetrics
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
		/// <summary>
		/// Scaled density equals density in this stub, so sp converts exactly like dp; on Android
		/// the scaled density also applies the user's font scale.
		/// </summary>
		public float ScaledDensity => Density;
	}

	public static class TypedValue
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
			=> unit == ComplexUnitType.Px ? value : value * (unit == ComplexUnitType.Dip ? metrics.Density : metrics.ScaledDensity);
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public Color(int r, int g, int b, int a)
		{
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
			A = (byte)a;
		}

		public byte R { get; }
		public byte G { get; }
		public byte B { get; }
		public byte A { get; }

		public int ToArgb() => A << 24 | R << 16 | G << 8 | B;

		internal SKColor ToSkia() => new SKColor(R, G, B, A);

		internal static Color FromSkia(SKColor c) => new Color(c.Red, c.Green, c.Blue, c.Alpha);
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
	}

	public sealed class Typeface : Java.Lang.Object
	{
		private Typeface(SKTypeface typeface)
		{
			Skia = typeface;
		}

		internal SKTypeface Skia { get; }

		public static Typeface Default { get; } = new Typeface(SKTypeface.Default);

		public static Typeface Create(string familyName, TypefaceStyle style)
			=> new Typeface(SKTypeface.FromFamilyName(familyName, (style & TypefaceStyle.Bold) != 0 ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal,
				SKFontStyleWidth.Normal, (style & TypefaceStyle.Italic) != 0 ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright) ?? SKTypeface.Default);

		/// <summary>Loads a font file from the app's assets; a missing file throws, as on a phone.</summary>
		public static Typeface CreateFromAsset(Content.Res.AssetManager assets, string path)
		{
			using var stream = assets.Open(path);
			return new Typeface(SKTypeface.FromStream(stream) ?? throw new Java.Lang.RuntimeException("Font asset not found " + path));
		}
	}

	public class Paint : Java.Lang.Object
	{
		private readonly SKPaint _paint = new SKPaint();

		public enum Align
		{
			Left,
			Center,
			Right,
		}

		public float TextSize { get => _paint.TextSize; set => _paint.TextSize = value; }
		public Color Color { get => Color.FromSkia(_paint.Color); set => _paint.Color = value.ToSkia(); }
		public bool AntiAlias { get => _paint.IsAntialias; set => _paint.IsAntialias = value; }

		public Align TextAlign
		{
			get => (Align)_paint.TextAlign;
			set => _paint.TextAlign = (SKTextAlign)value;
		}

		public Typeface SetTypeface(Typeface typeface)
		{
			_paint.Typeface = typeface.Skia;
			return typeface;
		}

		public float MeasureText(string text) => _paint.MeasureText(text);

		public float Ascent() => _paint.FontMetrics.Ascent;

		public float Descent() => _paint.FontMetrics.Descent;

		internal SKPaint Skia => _paint;
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		private Bitmap(SKBitmap bitmap)
		{
			Skia = bitmap;
		}

		internal SKBitmap Skia { get; }

		public int Width => Skia.Width;
		public int Height => Skia.Height;

		public sealed class Config
		{
			public static Config Argb8888 { get; } = new Config();
		}

		/// <summary>
		/// The config argument is ignored in this stub: every bitmap is 32-bit BGRA with
		/// premultiplied alpha, whatever config is passed.
		/// </summary>
		public static Bitmap CreateBitmap(int width, int height, Config config)
			=> new Bitmap(new SKBitmap(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul)));

		public int GetPixel(int x, int y) => (int)(uint)Skia.GetPixel(x, y);
	}

	public sealed class Canvas : Java.Lang.Object
	{
		private readonly SKCanvas _canvas;

		public Canvas(Bitmap bitmap)
		{
			_canvas = new SKCanvas(bitmap.Skia);
		}

		public void DrawText(string text, float x, float y, Paint paint)
		{
			_canvas.DrawText(text, x, y, paint.Skia);
			_canvas.Flush();
		}
	}

	public static class PorterDuff
	{
		public enum Mode
		{
			Multiply,
			SrcIn,
		}
	}

	public class ColorFilter : Java.Lang.Object
	{
	}

	public sealed class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
		{
			Color = color;
			Mode = mode;
		}

		public Color Color { get; }
		public PorterDuff.Mode Mode { get; }
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The filter applied when the drawable is drawn.</summary>
		public ColorFilter ColorFilter { get; private set; }

		/// <summary>
		/// This stub only stores the filter and draws nothing, so no tint is ever applied; Android
		/// applies the filter when the drawable is drawn.
		/// </summary>
		public void SetColorFilter(ColorFilter filter) => ColorFilter = filter;
	}

	public sealed class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }
	}
}
