// Stands in for the phone: it starts the app, takes the commands a finger gives, and tells when the app has settled.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Platform.Android;

namespace DeviceStandIn
{
	/// <summary>
	/// The app running on the phone. Start launches the app's MainLauncher activity on a new main
	/// thread; Do runs one typed command and waits until the app is idle; Screen is what it shows.
	/// Settings are environment variables: DEVICE_HOSTS (which address each host name reaches),
	/// DEVICE_DATA (the app's data folder) and DEVICE_LOCALE (the phone's language, default en-US).
	/// </summary>
	public sealed class Phone : IDisposable
	{
		public const string DefaultHosts = "configservice.example=127.0.0.1:5080;ordering-server.example=127.0.0.1:5080;id.identity-provider.example=127.0.0.1:5080";

		private static int _requests;
		private readonly ConcurrentQueue<string> _toasts = new ConcurrentQueue<string>();
		private readonly ConcurrentQueue<string> _opened = new ConcurrentQueue<string>();

		static Phone()
		{
			DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
			{
				if (listener.Name == "HttpHandlerDiagnosticListener")
					listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
					{
						if (e.Key == "System.Net.Http.HttpRequestOut.Start")
						{
							// A plain HttpClient (the phone's default handler) goes out through the device's network too.
							Xamarin.Android.Net.AndroidClientHandler.Route((System.Net.Http.HttpRequestMessage)e.Value.GetType().GetProperty("Request").GetValue(e.Value));
							Interlocked.Increment(ref _requests);
						}
						else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
							Interlocked.Decrement(ref _requests);
					}));
			}));
		}

		private Phone(Assembly app)
		{
			Environment.SetEnvironmentVariable("DEVICE_HOSTS", Environment.GetEnvironmentVariable("DEVICE_HOSTS") ?? DefaultHosts);
			foreach (var popup in PopupNavigation.Instance.PopupStack.ToList())
				PopupNavigation.Instance.RemovePageAsync(popup);
			ActivityHost.ToastShown += _toasts.Enqueue;
			Xamarin.Essentials.Launcher.Opened += Open;
			ActivityHost.MailSent += Mail;
			ActivityHost.CalendarInserted += Mail;
			ActivityHost.Launch(app, CultureInfo.GetCultureInfo(Environment.GetEnvironmentVariable("DEVICE_LOCALE") ?? "en-US"));
		}

		/// <summary>Starts the app of the given assembly (the one with the MainLauncher activity) and waits until it is idle.</summary>
		public static Phone Start(Assembly app, TimeSpan? timeout = null)
		{
			var phone = new Phone(app);
			phone.WaitIdle(timeout);
			return phone;
		}

		/// <summary>What the phone shows now, with the toasts shown since the last command.</summary>
		public string Screen => Read().Text;

		/// <summary>The text of every toast shown since the phone started.</summary>
		public List<string> Toasts { get; } = new List<string>();

		/// <summary>Runs one command (see Commands) and returns the screen once the app is idle again.</summary>
		public string Do(string command)
		{
			var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			Toasts.AddRange(_toasts);
			_toasts.Clear();
			_opened.Clear();
			if (words.Length == 0 || words[0] == "show")
				return WaitIdle();
			if (words[0] == "back")
				Run(ActivityHost.Back);
			else if (words[0] == "refresh")
				Run(Looper.Invoke(FindRefreshable, background: true));
			else if (words.Length >= 2 && int.TryParse(words[1], out int n))
				Act(words[0], n, words.Length > 2 ? words[2] : null);
			else
				throw new ArgumentException("Unknown command: " + command + "\n" + Commands);
			return WaitIdle();
		}

		public const string Commands =
			"tap N | pick N (a row) | tab N | answer N (an alert's button) | flip N (a switch) | type N text | date N yyyy-mm-dd | back | refresh (pull down the list) | show | quit";

		private void Act(string verb, int number, string text)
		{
			var targets = Read().Targets;
			if (number < 1 || number > targets.Count)
				throw new ArgumentException($"There is no [{number}] on the screen.");
			var target = targets[number - 1];
			bool fits = verb switch
			{
				"tap" => target.Tap != null,
				"pick" => target.Kind == "row",
				"tab" => target.Kind == "tab",
				"answer" => target.Kind == "answer",
				"flip" => target.Kind == "switch",
				"type" => target.Kind == "entry",
				"date" => target.Kind == "date",
				_ => throw new ArgumentException("Unknown command: " + verb + "\n" + Commands),
			};
			if (!fits)
				throw new ArgumentException($"[{number}] is a {target.Kind}; {verb} does not fit it.");
			Run(target.Set != null ? () => target.Set(text ?? "") : target.Tap);
		}

		/// <summary>Pulling down the first list that can be refreshed.</summary>
		private static Action FindRefreshable()
		{
			var application = ActivityHost.Activities.OfType<FormsAppCompatActivity>().LastOrDefault()?.Application;
			var page = application == null ? null : Platform.VisiblePages(application).LastOrDefault();
			var refreshable = ((Xamarin.Forms.IElementController)page)?.Descendants().FirstOrDefault(e => e is Xamarin.Forms.RefreshView || e is Xamarin.Forms.ListView l && l.IsPullToRefreshEnabled);
			if (refreshable is Xamarin.Forms.RefreshView view)
				return () => view.IsRefreshing = true;
			if (refreshable is Xamarin.Forms.ListView list)
				return list.BeginRefresh;
			throw new ArgumentException("Nothing on the screen can be refreshed.");
		}

		/// <summary>An address the app opened (the browser takes it), a mail it sent (the mail app takes it) or a calendar event it inserted, with its extras (the calendar app takes it), shown as "opened: ...".</summary>
		private void Open(Uri uri) => _opened.Enqueue(uri.ToString());

		private void Mail(Android.Content.Intent intent) => _opened.Enqueue(string.Join(" ", intent.Extras.Select(e => $"{e.Key}={e.Value}").Prepend(intent.Data)));

		/// <summary>Runs the action on the main thread as the app's own work: what it throws ends the app.</summary>
		private void Run(Action action)
		{
			CheckCrash();
			Looper.Post(action);
		}

		private Android.OS.Looper Looper => ActivityHost.Looper;

		private Screen Read()
		{
			CheckCrash();
			var screen = Looper.Invoke(() => DeviceStandIn.Screen.Read(ActivityHost.Activities.OfType<FormsAppCompatActivity>().LastOrDefault()), background: true);
			screen.AddToasts(_toasts);
			screen.AddToasts(_opened, "opened");
			return screen;
		}

		private void CheckCrash()
		{
			if (Looper.Crash != null)
				throw new AppCrashedException(Looper.Crash);
		}

		/// <summary>
		/// Waits until nothing is queued on the main thread, no request is on the way and the screen
		/// has stayed the same for a while; returns the screen. Work that the app keeps handing to
		/// the main thread without changing what it shows, such as the steps of an endless
		/// animation, does not keep it from settling.
		/// </summary>
		public string WaitIdle(TimeSpan? timeout = null)
		{
			var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
			string last = null;
			int quiet = 0;
			while (DateTime.UtcNow < end)
			{
				Thread.Sleep(25);
				if (!Looper.IsIdle || Volatile.Read(ref _requests) > 0)
				{
					quiet = 0;
					continue;
				}
				var text = Screen;
				quiet = text == last ? quiet + 1 : 0;
				last = text;
				if (quiet >= 10)
					return text;
			}
			CheckCrash();
			throw new TimeoutException("The app did not settle. It shows:\n" + Screen);
		}

		/// <summary>Waits until the screen shows the text; returns the screen.</summary>
		public string WaitFor(string text, TimeSpan? timeout = null)
		{
			var end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
			string screen;
			while (!(screen = Screen).Contains(text))
			{
				if (DateTime.UtcNow > end)
					throw new TimeoutException($"\"{text}\" did not appear. The screen shows:\n{screen}");
				Thread.Sleep(50);
			}
			return screen;
		}

		/// <summary>The number of the first numbered line that contains the text.</summary>
		public int Find(string text)
		{
			var line = Screen.Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith("[") && l.Contains(text))
				?? throw new ArgumentException($"No numbered line shows \"{text}\":\n{Screen}");
			var number = line.TrimStart();
			return int.Parse(number.Substring(1, number.IndexOf(']') - 1));
		}

		public void Dispose()
		{
			ActivityHost.ToastShown -= _toasts.Enqueue;
			Xamarin.Essentials.Launcher.Opened -= Open;
			ActivityHost.MailSent -= Mail;
			ActivityHost.CalendarInserted -= Mail;
			if (Looper.Crash == null)
				Looper.Invoke(() =>
				{
					foreach (var activity in ActivityHost.Activities.Reverse().ToList())
						activity.Finish();
					return 0;
				});
			Looper.Quit();
		}

		private sealed class Observer<T> : IObserver<T>
		{
			private readonly Action<T> _next;

			public Observer(Action<T> next)
			{
				_next = next;
			}

			public void OnNext(T value) => _next(value);

			public void OnError(Exception error)
			{
			}

			public void OnCompleted()
			{
			}
		}
	}

	public sealed class AppCrashedException : Exception
	{
		public AppCrashedException(Exception crash) : base("The app crashed: " + crash.Message, crash)
		{
		}
	}
}
