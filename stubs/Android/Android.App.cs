// Stands in for Android.App, Android.Content and Android.Widget.Toast: activities, intents, contexts, dialogs, toasts, and the system that starts and finishes activities on the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.OS;
using Android.Views;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public Res.Resources Resources { get; } = new Res.Resources();

		public Res.AssetManager Assets { get; } = new Res.AssetManager();

		public virtual void StartActivity(Intent intent) => App.ActivityHost.Start(intent);

		public void StartActivity(Type type) => StartActivity(new Intent(this, type));
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionInsert = "android.intent.action.INSERT";

		public Intent(Context context, Type type)
		{
			Component = type;
		}

		public Intent(string action, string data)
		{
			Action = action;
			Data = data;
		}

		/// <summary>The activity class the intent names, or null for an implicit intent.</summary>
		public Type Component { get; }

		public string Action { get; }

		public string Data { get; }

		public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

		public Intent PutExtra(string name, string value)
		{
			Extras[name] = value;
			return this;
		}
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}
}

namespace Android.Content.Res
{
	/// <summary>A phone screen of 1080 x 1920 pixels at density 3 (360 x 640 dp).</summary>
	public sealed class Resources
	{
		public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3 };
	}

	/// <summary>The app's assets: the files of its Assets folder, copied beside its assembly.</summary>
	public sealed class AssetManager
	{
		public Stream Open(string fileName)
			=> File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
	}

	public sealed class ColorStateList
	{
		public static ColorStateList ValueOf(Graphics.Color color) => new ColorStateList();
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string RoundIcon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
	}

	/// <summary>The application context, for code that has no activity at hand.</summary>
	public class Application : Content.Context
	{
		public static Content.Context Context { get; } = new Application();
	}

	public class Activity : Content.Context
	{
		private View _content;

		public Content.Intent Intent { get; internal set; }

		public bool IsFinishing { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		/// <summary>Back leaves the activity, unless it handles Back itself.</summary>
		public virtual void OnBackPressed() => Finish();

		public virtual void Finish()
		{
			IsFinishing = true;
			ActivityHost.Finished(this);
			OnDestroy();
		}

		protected virtual void OnDestroy()
		{
		}

		public void SetContentView(int layoutResId) => _content = LayoutInflater.Inflate(this, layoutResId);

		public T FindViewById<T>(int id) where T : View => _content?.FindViewById(id) as T;

		internal void Create(Bundle state) => OnCreate(state);
	}

	/// <summary>
	/// An alert on top of an activity: a title, a message, an optional text field and buttons. Answer
	/// closes it with a button's index; Cancel (Back) closes it with -1.
	/// </summary>
	public sealed class AlertDialog
	{
		private readonly Action<AlertDialog, int> _closed;

		public AlertDialog(Activity owner, string title, string message, IReadOnlyList<string> buttons, Action<AlertDialog, int> closed, string input = null)
		{
			Owner = owner;
			Title = title;
			Message = message;
			Buttons = buttons;
			Input = input;
			_closed = closed;
		}

		public Activity Owner { get; }
		public string Title { get; }
		public string Message { get; }
		public IReadOnlyList<string> Buttons { get; }

		/// <summary>The text typed into the dialog's field; null when it has none.</summary>
		public string Input { get; set; }

		public void Show() => ActivityHost.Dialogs.Add(this);

		public void Answer(int button)
		{
			if (ActivityHost.Dialogs.Remove(this))
				_closed(this, button);
		}

		public void Cancel() => Answer(-1);
	}

	/// <summary>
	/// The part of the Android system the device needs: it runs the app's main thread, starts
	/// activities (the launcher one first), keeps them in a back stack, finishes them, and holds the
	/// dialogs and toasts on screen. Everything here runs on the main thread.
	/// </summary>
	public static class ActivityHost
	{
		private static readonly List<Activity> _stack = new List<Activity>();

		public static Looper Looper { get; private set; }

		public static IReadOnlyList<Activity> Activities => _stack;

		public static Activity Top => _stack.LastOrDefault();

		public static List<AlertDialog> Dialogs { get; } = new List<AlertDialog>();

		/// <summary>Raised with the text of each toast the app shows.</summary>
		public static event Action<string> ToastShown;

		/// <summary>Starts the app: a new main thread, then the activity marked MainLauncher in the app's assembly.</summary>
		public static void Launch(Assembly app, CultureInfo culture)
		{
			Looper?.Quit();
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
			Java.Util.Locale.SetDefault(Java.Util.Locale.ForLanguageTag(culture.Name));
			Looper = new Looper();
			_stack.Clear();
			Dialogs.Clear();
			var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Start(new Content.Intent(Application.Context, launcher));
		}

		/// <summary>Back, as the phone's button: it closes the top dialog, or goes to the top activity.</summary>
		public static void Back()
		{
			if (Dialogs.Count > 0)
				Dialogs[Dialogs.Count - 1].Cancel();
			else
				Top?.OnBackPressed();
		}

		/// <summary>Raised with each mail the app sends (a SENDTO intent); with a subscriber, the phone has a mail app that takes it.</summary>
		public static event Action<Content.Intent> MailSent;

		/// <summary>Raised with each calendar event the app inserts (an INSERT intent); with a subscriber, the phone has a calendar app that takes it.</summary>
		public static event Action<Content.Intent> CalendarInserted;

		internal static void Start(Content.Intent intent)
		{
			if (intent.Component == null && intent.Action == Content.Intent.ActionSendto && MailSent != null)
			{
				MailSent(intent);
				return;
			}
			if (intent.Component == null && intent.Action == Content.Intent.ActionInsert && CalendarInserted != null)
			{
				CalendarInserted(intent);
				return;
			}
			if (intent.Component == null)
				throw new Content.ActivityNotFoundException($"No activity found to handle {intent.Action} {intent.Data}");
			Looper.Post(() =>
			{
				var previous = Top;
				if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
					previous.Finish();
				var activity = (Activity)Activator.CreateInstance(intent.Component);
				activity.Intent = intent;
				_stack.Add(activity);
				activity.Create(null);
			});
		}

		internal static void Finished(Activity activity)
		{
			_stack.Remove(activity);
			Dialogs.RemoveAll(d => d.Owner == activity);
		}

		internal static void ShowToast(string text) => ToastShown?.Invoke(text);
	}
}

namespace Android.Widget
{
	public enum ToastLength
	{
		Short,
		Long,
	}

	public sealed class Toast
	{
		private readonly string _text;

		private Toast(string text)
		{
			_text = text;
		}

		public static Toast MakeText(Content.Context context, string text, ToastLength duration) => new Toast(text);

		public void Show() => App.ActivityHost.ShowToast(_text);
	}
}
