// Stands in for the renderers and helpers of Xamarin.Forms on Android: element renderers (EntryRenderer, PageRenderer), the native edit text, image source handlers and colour conversion.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;

namespace Android.Widget
{
	public class EditText : Views.View
	{
		public EditText(Context context) : base(context)
		{
		}

		/// <summary>
		/// A plain stored string here; on Android, setting an EditText's text also notifies its
		/// text watchers, which this stub never does.
		/// </summary>
		public string Text { get; set; }

		public ColorStateList BackgroundTintList { get; set; }
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public interface IVisualElementRenderer
	{
		VisualElement Element { get; }

		void SetElement(VisualElement element);
	}

	public interface IImageSourceHandler : IRegisterable
	{
		Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default);
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	/// <summary>The native side of an element; the platform makes one for each element on screen whose type has a renderer registered.</summary>
	public abstract class VisualElementRenderer<TElement> : global::Android.Views.View, IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer(Context context) : base(context)
		{
		}

		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element => Element;

		public void SetElement(VisualElement element)
		{
			var old = Element;
			Element = (TElement)element;
			OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
		}
	}

	public class PageRenderer : VisualElementRenderer<Page>
	{
		public PageRenderer(Context context) : base(context)
		{
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
	{
		protected ViewRenderer(Context context) : base(context)
		{
		}

		public TNativeView Control { get; private set; }

		protected void SetNativeControl(TNativeView control) => Control = control;
	}

	public class FormsEditText : global::Android.Widget.EditText
	{
		public FormsEditText(Context context) : base(context)
		{
		}
	}

	/// <summary>Keeps an Entry's text in a native edit text.</summary>
	public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
	{
		public EntryRenderer(Context context) : base(context)
		{
		}

		/// <summary>
		/// Only copies the Entry's text into the control and follows its changes; the Xamarin.Forms
		/// renderer also maps placeholder, colours and keyboard and writes typed text back.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
		{
			base.OnElementChanged(e);
			if (e.OldElement != null)
				e.OldElement.TextChanged -= OnTextChanged;
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl(new FormsEditText(Context));
			Control.Text = e.NewElement.Text;
			e.NewElement.TextChanged += OnTextChanged;
		}

		private void OnTextChanged(object sender, TextChangedEventArgs e) => Control.Text = e.NewTextValue;
	}

	public static class ColorExtensions
	{
		/// <summary>An unset colour (Color.Default) becomes opaque black.</summary>
		public static global::Android.Graphics.Color ToAndroid(this Color self)
			=> self.IsDefault ? new global::Android.Graphics.Color(0, 0, 0, 255) : new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
	}
}
