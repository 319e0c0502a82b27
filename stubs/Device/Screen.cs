// Stands in for the phone's screen: what a person sees of the app, as text, with a number for each thing a finger can use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Android.Net;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DeviceStandIn
{
	/// <summary>Something on screen that a command can use: tap it, or set its value.</summary>
	public sealed class Target
	{
		public Target(string kind, Action tap, Action<string> set = null)
		{
			Kind = kind;
			Tap = tap;
			Set = set;
		}

		/// <summary>tap, row, tab, toolbar, answer, switch, entry or date.</summary>
		public string Kind { get; }
		public Action Tap { get; }
		public Action<string> Set { get; }
	}

	/// <summary>
	/// The screen as text, one element per line. The top layer (an alert, else the top popup, else the
	/// current page) is shown; a numbered line "[N] ..." is something to use. Lines:
	///   "== Title ==" (a page, "== popup ==", "== alert: Title =="), "[N] toolbar: Text", "[N] tab: Title" ("*" marks the current tab),
	///   plain text (labels, web pages, rows that cannot be tapped), "[N] Text" (buttons, tappable views, rows),
	///   "[N] entry: text", "[N] switch: on", "[N] date: 01.02.2024", "# Group", "(busy)", "toast: text", "opened: address".
	/// </summary>
	public sealed class Screen
	{
		private static readonly ConditionalWeakTable<WebView, Tuple<string, Task<string>>> _pages = new ConditionalWeakTable<WebView, Tuple<string, Task<string>>>();
		private readonly List<string> _lines = new List<string>();

		public List<Target> Targets { get; } = new List<Target>();

		public string Text => string.Join("\n", _lines);

		/// <summary>Reads the screen; call it on the main thread.</summary>
		public static Screen Read(FormsAppCompatActivity activity)
		{
			var screen = new Screen();
			var dialog = ActivityHost.Dialogs.LastOrDefault();
			var popup = PopupNavigation.Instance.PopupStack.LastOrDefault(p => p.Parent == activity?.Application);
			if (dialog != null)
				screen.Dialog(dialog);
			else if (popup != null)
			{
				screen._lines.Add("== popup" + (string.IsNullOrEmpty(popup.Title) ? "" : ": " + popup.Title) + " ==");
				screen.Walk(popup.Content, 0);
			}
			else if (activity?.Application?.MainPage != null)
				screen.Pages(Platform.VisiblePages(activity.Application));
			else
				screen._lines.Add(ActivityHost.Activities.Count == 0 ? "(the app is closed)" : "(starting)");
			return screen;
		}

		private void Dialog(AlertDialog dialog)
		{
			_lines.Add($"== alert: {dialog.Title} ==");
			Plain(dialog.Message, 0);
			if (dialog.Input != null)
				Add(0, "entry: " + dialog.Input, new Target("entry", null, text => dialog.Input = text));
			for (int i = 0; i < dialog.Buttons.Count; i++)
			{
				int button = i;
				Add(0, dialog.Buttons[i], new Target("answer", () => dialog.Answer(button)));
			}
		}

		private void Pages(List<Page> pages)
		{
			var titled = pages.SkipWhile(p => !(p is NavigationPage)).Skip(1).FirstOrDefault() ?? pages.Last();
			if (!string.IsNullOrEmpty(titled.Title))
				_lines.Add($"== {titled.Title} ==");
			foreach (var item in pages.SelectMany(p => p.ToolbarItems))
				Add(0, "toolbar: " + item.Text, new Target("toolbar", () => ((IMenuItemController)item).Activate()));
			foreach (var tabbed in pages.OfType<TabbedPage>())
				foreach (var tab in tabbed.Children)
					Add(0, "tab: " + tab.Title + (tab == tabbed.CurrentPage ? " *" : ""), new Target("tab", () => tabbed.CurrentPage = tab));
			if (pages.Last() is ContentPage content)
				Walk(content.Content, 0);
		}

		private void Walk(Element element, int indent)
		{
			if (Hidden(element))
				return;
			var tap = Tapper(element);
			if (tap != null)
			{
				Add(indent, Collapse(element, paint: true) ?? "", new Target("tap", tap));
				Inputs(element, indent + 2, skip: element);
				return;
			}
			switch (element)
			{
				case Label label:
					Plain(LabelText(label), indent);
					return;
				case Image image:
					Plain(ImageText(image), indent);
					return;
				case Entry entry:
					Add(indent, "entry: " + (string.IsNullOrEmpty(entry.Text) ? $"({entry.Placeholder})" : entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text),
						new Target("entry", null, text => entry.Text = text));
					return;
				case Switch toggle:
					Add(indent, "switch: " + (toggle.IsToggled ? "on" : "off"), new Target("switch", () => toggle.IsToggled = !toggle.IsToggled));
					return;
				case DatePicker date:
					Add(indent, "date: " + date.Date.ToString(string.IsNullOrEmpty(date.Format) ? "d" : date.Format),
						new Target("date", null, text => date.Date = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture)));
					return;
				case ActivityIndicator busy:
					if (busy.IsRunning)
						_lines.Add(new string(' ', indent) + "(busy)");
					return;
				case WebView web:
					if (web.Source is HtmlWebViewSource html)
						Plain(HtmlText(html.Html), indent);
					else if (web.Source is UrlWebViewSource url)
						Plain(Load(web, url.Url), indent);
					return;
				case ItemsView _:
				case ListView _:
					Rows((View)element, indent);
					return;
			}
			foreach (var child in ((IElementController)element)?.LogicalChildren ?? Enumerable.Empty<Element>())
				Walk(child, indent);
		}

		private void Rows(View collection, int indent)
		{
			foreach (var row in Platform.Rows(collection))
			{
				var content = row.Content is ViewCell cell ? cell.View : row.Content as Element;
				if (Hidden(content))
					continue;
				string text = content == null ? row.Content?.ToString() : Collapse(content) ?? Collapse(content, paint: true) ?? "";
				if (row.Kind == RowKind.Header || row.Kind == RowKind.Footer)
				{
					if (content != null)
						Walk(content, indent);
					else
						Plain(text, indent);
				}
				else if (row.Kind == RowKind.GroupHeader)
					Plain("# " + text, indent);
				else if (row.Kind == RowKind.Empty)
					Plain(text, indent);
				else
				{
					var tap = content == null ? null : Tapper(content);
					if (collection is ListView list && tap == null)
						tap = () => list.NotifyRowTapped(Math.Max(row.Group, 0), row.Index, (Cell)row.Content);
					else if (tap == null && collection is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
						tap = () => selectable.SelectedItem = row.Item;
					if (tap != null)
						Add(indent, text, new Target("row", tap));
					else
						Plain(text, indent);
					if (content != null)
						Inputs(content, indent + 2, skip: content);
				}
			}
		}

		/// <summary>The numbered things inside a line that shows a whole view (a tappable view or a row).</summary>
		private void Inputs(Element element, int indent, Element skip)
		{
			if (Hidden(element))
				return;
			if (element != skip && (Tapper(element) != null || element is InputView || element is Switch || element is DatePicker || element is ItemsView || element is ListView))
			{
				Walk(element, indent);
				return;
			}
			foreach (var child in ((IElementController)element).LogicalChildren)
				Inputs(child, indent, skip);
		}

		/// <summary>What a finger on the element does: a button's click or a tap gesture; null when it does nothing.</summary>
		private static Action Tapper(Element element)
		{
			if (element is Button button)
				return button.IsEnabled ? button.SendClicked : (Action)(() => { });
			if (element is ImageButton image)
				return image.IsEnabled ? image.SendClicked : (Action)(() => { });
			var gesture = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
			return gesture == null ? null : () => gesture.SendTapped((View)element);
		}

		/// <summary>Not seen: not visible, or wholly transparent.</summary>
		private static bool Hidden(Element element) => element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0);

		/// <summary>
		/// The visible texts of a view and the views under it, joined with " | "; with paint, also
		/// the colour of an empty painted view (a box, or a layout with nothing in it) as "(red)",
		/// and a picture's two ends as "(red) → (blue)".
		/// </summary>
		private static string Collapse(object element, bool paint = false)
		{
			var texts = new List<string>();
			void Collect(Element e)
			{
				if (Hidden(e))
					return;
				string text = e switch
				{
					Label label => LabelText(label),
					Button button => button.Text,
					Entry entry => entry.Text,
					Image image => ImageText(image),
					ImageButton image => image.Source is FileImageSource file ? file.File : null,
					BoxView box when paint => ColorName(box.Color == Color.Default ? box.BackgroundColor : box.Color),
					Layout layout when paint && ((IElementController)layout).LogicalChildren.Count == 0 => ColorName(layout.BackgroundColor),
					SkiaSharp.Views.Forms.SKCanvasView canvas when paint && canvas.Picture != null => PictureEnds(canvas.Picture),
					_ => null,
				};
				if (!string.IsNullOrWhiteSpace(text))
					texts.Add(text.Replace("\n", " / ").Trim());
				if (e is ItemsView || e is ListView)
					return;
				foreach (var child in ((IElementController)e).LogicalChildren)
					Collect(child);
			}
			if (element is Element root)
				Collect(root);
			else
				return element?.ToString();
			return texts.Count == 0 ? null : string.Join(" | ", texts);
		}

		/// <summary>A picture shows as "(image)", a font glyph as "(icon)"; an image with no source shows nothing.</summary>
		private static string ImageText(Image image) => image.Source == null ? null : image.Source is FontImageSource ? "(icon)" : "(image)";

		/// <summary>"(red)" for a named colour, else its hex value; null for none.</summary>
		private static string ColorName(Color color)
		{
			if (color == Color.Default || color.A <= 0)
				return null;
			var named = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(f => f.FieldType == typeof(Color) && (Color)f.GetValue(null) == color);
			return "(" + (named?.Name.ToLowerInvariant() ?? color.ToHex()) + ")";
		}

		/// <summary>A picture's colours at the left and right end of its middle row.</summary>
		private static string PictureEnds(SkiaSharp.SKBitmap picture)
		{
			Color At(int x)
			{
				var pixel = picture.GetPixel(x, picture.Height / 2);
				return Color.FromRgb(pixel.Red, pixel.Green, pixel.Blue);
			}
			return ColorName(At(0)) + " → " + ColorName(At(picture.Width - 1));
		}

		private static string LabelText(Label label)
			=> label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

		private static string HtmlText(string html)
		{
			var text = Regex.Replace(html ?? "", @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<br\s*/?>|</(p|div|li|h\d|tr)>", "\n", RegexOptions.IgnoreCase);
			return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
		}

		/// <summary>
		/// The text of the page at a web view's address, loaded once per address through the device's
		/// network; until it has come, "web: address".
		/// </summary>
		private static string Load(WebView web, string address)
		{
			if (!_pages.TryGetValue(web, out var page) || page.Item1 != address)
				_pages.AddOrUpdate(web, page = Tuple.Create(address, Task.Run(() => new HttpClient(new AndroidClientHandler()).GetStringAsync(address))));
			var html = page.Item2;
			if (!html.IsCompleted)
				return "web: " + address;
			return html.IsCompletedSuccessfully ? HtmlText(html.Result) : $"web: {address} ({html.Exception.InnerException.Message})";
		}

		private void Plain(string text, int indent)
		{
			foreach (var line in (text ?? "").Split('\n').Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l.Length > 0))
				_lines.Add(new string(' ', indent) + line);
		}

		private void Add(int indent, string text, Target target)
		{
			Targets.Add(target);
			_lines.Add($"{new string(' ', indent)}[{Targets.Count}] {text}");
		}

		public void AddToasts(IEnumerable<string> toasts, string kind = "toast")
		{
			foreach (var toast in toasts)
				_lines.Add(kind + ": " + toast);
		}
	}
}
