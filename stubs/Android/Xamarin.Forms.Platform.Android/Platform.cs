// Stands in for Xamarin.Forms on Android (Forms.Init, FormsAppCompatActivity): a headless platform that runs the app's pages on the device's main thread without drawing them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	/// <summary>Registers a renderer (second type) for an element type (first type).</summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}

	/// <summary>Registers an image source handler (second type) for an image source type (first type).</summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportImageSourceHandlerAttribute : HandlerAttribute
	{
		public ExportImageSourceHandlerAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}

	public static class Forms
	{
		/// <summary>
		/// Installs the platform: Device runs on the main looper as "Android" on a phone, timers and
		/// animation frames post to it, and the renderers and image source handlers that
		/// assemblies export are registered.
		/// </summary>
		public static void Init(Context activity, Bundle bundle)
		{
			Device.PlatformServices = new PlatformServices();
			Device.Info = new AndroidDeviceInfo(activity.Resources.DisplayMetrics);
			Device.SetIdiom(TargetIdiom.Phone);
			Device.SetFlowDirection(FlowDirection.LeftToRight);
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportImageSourceHandlerAttribute) });
		}

		private sealed class PlatformServices : IPlatformServices
		{
			public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

			public string RuntimePlatform => Device.Android;

			public OSAppTheme RequestedTheme => OSAppTheme.Light;

			public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

			public Ticker CreateTicker() => new FrameTicker();

			public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

			public string GetHash(string input) => GetMD5Hash(input);

			public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

			/// <summary>Android's text sizes in sp.</summary>
			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
			{
				NamedSize.Micro => 10,
				NamedSize.Small => 14,
				NamedSize.Medium => 17,
				NamedSize.Large => 22,
				NamedSize.Body => 16,
				NamedSize.Caption => 12,
				NamedSize.Header => 14,
				NamedSize.Title => 24,
				NamedSize.Subtitle => 16,
				_ => typeof(Button).IsAssignableFrom(targetElementType) ? 14 : 16,
			};

			public Color GetNamedColor(string name) => Color.Default;

			public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
				=> new System.Net.Http.HttpClient(new Xamarin.Android.Net.AndroidClientHandler()).GetStreamAsync(uri, cancellationToken);

			public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("The app keeps no files through Xamarin.Forms.");

			public void OpenUriAction(Uri uri) => ActivityHost.Top.StartActivity(new Intent("android.intent.action.VIEW", uri.ToString()));

			public void StartTimer(TimeSpan interval, Func<bool> callback)
			{
				Timer timer = null;
				timer = new Timer(_ => Looper.MainLooper.Post(() =>
				{
					if (!callback())
						timer.Dispose();
				}), null, interval, interval);
			}

			public void QuitApplication()
			{
				foreach (var activity in ActivityHost.Activities.ToList())
					activity.Finish();
			}

			/// <summary>A text takes about half its font size per character in width and 1.2 times it per line in height.</summary>
			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
			{
				string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as InputView)?.Text ?? "";
				double fontSize = (view as IFontElement)?.FontSize ?? 14;
				var lines = text.Split('\n');
				return new SizeRequest(new Size(lines.Max(l => l.Length) * fontSize * 0.5, lines.Length * fontSize * 1.2));
			}
		}

		/// <summary>Animation frames every 16 ms on the main looper, as background work.</summary>
		private sealed class FrameTicker : Ticker
		{
			private Timer _timer;

			protected override void EnableTimer()
				=> _timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals(), background: true), null, 16, 16);

			protected override void DisableTimer()
			{
				_timer?.Dispose();
				_timer = null;
			}
		}

		private sealed class AndroidDeviceInfo : DeviceInfo
		{
			public AndroidDeviceInfo(global::Android.Util.DisplayMetrics metrics)
			{
				PixelScreenSize = new Size(metrics.WidthPixels, metrics.HeightPixels);
				ScaledScreenSize = new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
				ScalingFactor = metrics.Density;
				CurrentOrientation = DeviceOrientation.Portrait;
			}

			public override Size PixelScreenSize { get; }
			public override Size ScaledScreenSize { get; }
			public override double ScalingFactor { get; }
		}

		/// <summary>The styles of Device.Styles, with Android's text sizes.</summary>
		private sealed class SystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources()
			{
				Style Text(double size) => new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
				return new ResourceDictionary
				{
					[Device.Styles.TitleStyleKey] = Text(24),
					[Device.Styles.SubtitleStyleKey] = Text(16),
					[Device.Styles.BodyStyleKey] = Text(16),
					[Device.Styles.CaptionStyleKey] = Text(12),
					[Device.Styles.ListItemTextStyleKey] = Text(16),
					[Device.Styles.ListItemDetailTextStyleKey] = Text(14),
				};
			}
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>
	/// The activity that shows a Xamarin.Forms app. Whenever the main looper runs empty it brings the
	/// screen up to date: Appearing and Disappearing for the pages that came and went, a renderer for
	/// each new element whose type has one registered, the item views of collection views, and the
	/// current page's toolbar items in the toolbar. Alerts, action sheets and prompts become dialogs.
	/// </summary>
	public class FormsAppCompatActivity : Activity
	{
		private Application _application;
		private List<Page> _visible = new List<Page>();

		public static int ToolbarResource { get; set; }

		public Application Application => _application;

		protected void LoadApplication(Application application)
		{
			_application = application;
			if (ToolbarResource != 0)
				SetContentView(ToolbarResource);
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
			{
				var buttons = new[] { a.Cancel, a.Accept }.Where(b => b != null).ToList();
				Show(page, a.Title, a.Message, buttons, (d, i) => a.SetResult(a.Accept != null && i == buttons.Count - 1));
			});
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
			{
				var buttons = new[] { a.Destruction }.Concat(a.Buttons ?? Enumerable.Empty<string>()).Append(a.Cancel).Where(b => b != null).ToList();
				Show(page, a.Title, null, buttons, (d, i) => a.SetResult(i < 0 ? a.Cancel : buttons[i]));
			});
			MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, a) =>
			{
				var buttons = new[] { a.Cancel, a.Accept }.Where(b => b != null).ToList();
				Show(page, a.Title, a.Message, buttons, (d, i) => a.SetResult(a.Accept != null && i == buttons.Count - 1 ? d.Input : null), a.InitialValue ?? "");
			});
			Looper.MainLooper.Drained += Refresh;
			application.SendStart();
		}

		/// <summary>Back goes to the top modal page, else to the main page; what they leave unhandled leaves the activity.</summary>
		public override void OnBackPressed()
		{
			var modal = _application?.MainPage?.Navigation.ModalStack.LastOrDefault();
			if (modal != null)
			{
				if (!modal.SendBackButtonPressed())
					_application.MainPage.Navigation.PopModalAsync();
			}
			else if (!(_application?.MainPage?.SendBackButtonPressed() ?? false))
				base.OnBackPressed();
		}

		protected override void OnDestroy()
		{
			Looper.MainLooper.Drained -= Refresh;
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
			MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
			foreach (var page in Enumerable.Reverse(_visible))
				page.SendDisappearing();
			_visible.Clear();
			base.OnDestroy();
		}

		private void Show(Page page, string title, string message, List<string> buttons, Action<AlertDialog, int> closed, string input = null)
		{
			if (Platform.Owns(_application, page))
				new AlertDialog(this, title, message, buttons, closed, input).Show();
		}

		private void Refresh()
		{
			if (_application?.MainPage == null || IsFinishing)
				return;
			var now = Platform.VisiblePages(_application);
			foreach (var page in Enumerable.Reverse(_visible).Except(now))
				page.SendDisappearing();
			foreach (var page in now.Except(_visible))
				page.SendAppearing();
			_visible = now;
			foreach (var page in now)
				Platform.Render(this, page);
			var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Platform.ToolbarId(this));
			if (toolbar != null && now.Count > 0)
			{
				toolbar.Menu.Clear();
				foreach (var item in now.Last().ToolbarItems)
					toolbar.Menu.Add(item.Text);
			}
		}
	}

	/// <summary>What the platform knows of the screen: the pages on it, the renderers of its elements and the item views of its collection views.</summary>
	public static class Platform
	{
		private static readonly ConditionalWeakTable<VisualElement, object> _renderers = new ConditionalWeakTable<VisualElement, object>();
		private static readonly ConditionalWeakTable<ItemsView, List<ItemRow>> _rows = new ConditionalWeakTable<ItemsView, List<ItemRow>>();
		private static readonly ConditionalWeakTable<IEnumerable, List<object>> _copies = new ConditionalWeakTable<IEnumerable, List<object>>();

		/// <summary>The pages on screen, outermost first: the top modal page or the main page, then each container's current page.</summary>
		public static List<Page> VisiblePages(Application application)
		{
			var pages = new List<Page>();
			var page = application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;
			while (page != null)
			{
				pages.Add(page);
				page = (page as IPageContainer<Page>)?.CurrentPage;
			}
			return pages;
		}

		internal static bool Owns(Application application, Element element)
		{
			while (element.Parent != null)
				element = element.Parent;
			return element == application || element is Page;
		}

		public static IVisualElementRenderer GetRenderer(VisualElement element) => _renderers.TryGetValue(element, out var r) ? r as IVisualElementRenderer : null;

		/// <summary>
		/// Puts the element and the elements under it on screen, the first time they come: each
		/// becomes platform-enabled (which lets a page's pending alerts go out) and gets a renderer
		/// when its type has one registered.
		/// </summary>
		internal static void Render(Context context, Element element)
		{
			if (element is VisualElement visual && !_renderers.TryGetValue(visual, out _))
			{
				var type = Registrar.Registered.GetHandlerTypeForObject(visual);
				var renderer = type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type) ? (IVisualElementRenderer)Activator.CreateInstance(type, context) : null;
				_renderers.Add(visual, (object)renderer ?? visual);
				renderer?.SetElement(visual);
				visual.IsPlatformEnabled = true;
				if (visual is DatePicker picker)
					picker.FocusChangeRequested += (sender, e) => e.Result = e.Focus && ShowDateDialog((Activity)context, picker);
			}
			var children = element is ItemsView || element is ListView ? Rows((View)element).Select(r => r.Content).OfType<Element>() : ((IElementController)element).LogicalChildren;
			foreach (var child in children.ToList())
				if (!(child is Page))
					Render(context, child);
		}

		/// <summary>The date dialog of a date picker that takes the focus: OK sets the date typed in its field (yyyy-mm-dd).</summary>
		private static bool ShowDateDialog(Activity owner, DatePicker picker)
		{
			new AlertDialog(owner, "Date", null, new[] { "Cancel", "OK" }, (dialog, button) =>
			{
				if (button == 1 && DateTime.TryParseExact(dialog.Input, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out var date))
					picker.Date = date;
			}, picker.Date.ToString("yyyy-MM-dd")).Show();
			return true;
		}

		internal static int ToolbarId(Activity activity)
			=> (int)(activity.GetType().Assembly.GetTypes().FirstOrDefault(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource")
				?.GetField("toolbar")?.GetValue(null) ?? 0);

		/// <summary>
		/// The rows of a collection view (a CollectionView or a ListView): header, group headers, items
		/// and footer, each with the view made from its template (or the ListView's cell), bound to
		/// its item. Item views are made once per item and kept while the item stays.
		/// </summary>
		public static IReadOnlyList<ItemRow> Rows(View collection)
		{
			if (collection is ListView list)
				return Cells(list);
			var view = (ItemsView)collection;
			var old = _rows.TryGetValue(view, out var kept) ? kept : new List<ItemRow>();
			var rows = new List<ItemRow>();
			ItemRow Row(RowKind kind, object item, DataTemplate template, int group = -1)
			{
				var row = old.FirstOrDefault(r => r.Kind == kind && ReferenceEquals(r.Item, item) && r.Item != null);
				if (row == null)
				{
					var content = item as View;
					if (content == null && template != null)
					{
						content = (View)(template is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : template).CreateContent();
						content.BindingContext = item;
					}
					if (content != null && content.Parent == null)
						view.AddLogicalChild(content);
					row = new ItemRow(kind, item, (object)content ?? item, group, -1);
				}
				rows.Add(row);
				return row;
			}
			if (view is StructuredItemsView structured && structured.Header != null)
				Row(RowKind.Header, structured.Header, structured.HeaderTemplate);
			// A source that is not a list is read once, when it is set, as the platform copies it.
			var source = view.ItemsSource == null ? new List<object>() : view.ItemsSource is IList
				? view.ItemsSource.Cast<object>().ToList() : _copies.GetValue(view.ItemsSource, items => items.Cast<object>().ToList());
			if (view is GroupableItemsView groupable && groupable.IsGrouped)
			{
				for (int g = 0; g < source.Count; g++)
				{
					Row(RowKind.GroupHeader, source[g], groupable.GroupHeaderTemplate, g);
					foreach (var item in (IEnumerable)source[g])
						Row(RowKind.Item, item, view.ItemTemplate, g);
				}
			}
			else
			{
				foreach (var item in source)
					Row(RowKind.Item, item, view.ItemTemplate);
			}
			if (source.Count == 0 && view.EmptyView != null)
				Row(RowKind.Empty, view.EmptyView, view.EmptyViewTemplate);
			if (view is StructuredItemsView footed && footed.Footer != null)
				Row(RowKind.Footer, footed.Footer, footed.FooterTemplate);
			foreach (var gone in old.Except(rows))
				if (gone.Content is View content && content.Parent == view)
					view.RemoveLogicalChild(content);
			_rows.AddOrUpdate(view, rows);
			return rows;
		}

		/// <summary>A ListView's rows: its header, then its cells (under their group headers) and its footer.</summary>
		private static IReadOnlyList<ItemRow> Cells(ListView list)
		{
			var rows = new List<ItemRow>();
			var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
			if (((IListViewController)list).HeaderElement is Element header)
				rows.Add(new ItemRow(RowKind.Header, list.Header, header, -1, -1));
			void Add(ITemplatedItemsList<Cell> items, int group)
			{
				for (int i = 0; i < items.Count; i++)
					rows.Add(new ItemRow(RowKind.Item, items[i].BindingContext, items[i], group, i));
			}
			if (list.IsGroupingEnabled)
			{
				for (int g = 0; g < cells.Count; g++)
				{
					var group = cells.GetGroup(g);
					rows.Add(new ItemRow(RowKind.GroupHeader, group.BindingContext, group.HeaderContent, g, -1));
					Add(group, g);
				}
			}
			else
				Add(cells, -1);
			if (((IListViewController)list).FooterElement is Element footer)
				rows.Add(new ItemRow(RowKind.Footer, list.Footer, footer, -1, -1));
			return rows;
		}
	}

	public enum RowKind
	{
		Header,
		GroupHeader,
		Item,
		Empty,
		Footer,
	}

	/// <summary>One row of a collection view: its item and what shows it (a view or a cell, or the item itself when it has no template).</summary>
	public sealed class ItemRow
	{
		public ItemRow(RowKind kind, object item, object content, int group, int index)
		{
			Index = index;
			Kind = kind;
			Item = item;
			Content = content;
			Group = group;
		}

		public RowKind Kind { get; }
		public object Item { get; }
		public object Content { get; }
		/// <summary>A ListView row's group (-1 when not grouped) and index in it, as ListView.NotifyRowTapped takes them.</summary>
		public int Group { get; }
		public int Index { get; }
	}
}
