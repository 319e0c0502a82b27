// Stands in for Android.OS: Bundle, Build.VERSION and the main looper (the one UI thread of the app).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	/// <summary>The saved state handed to OnCreate; the device starts activities fresh, with none.</summary>
	public sealed class Bundle : Dictionary<string, object>
	{
	}

	public enum BuildVersionCodes
	{
		M = 23,
		R = 30,
	}

	public static class Build
	{
		/// <summary>The device runs Android 11.</summary>
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
			public static string Release => "11";
		}
	}

	/// <summary>
	/// The main thread: runs posted work one item at a time, in order, with itself as the thread's
	/// SynchronizationContext, so awaits on the UI thread come back to it. Work posted as background
	/// (animation frames) does not count against IsIdle. An exception escaping a work item ends the
	/// app as on a phone: the looper stops and Crashed is raised.
	/// </summary>
	public sealed class Looper : SynchronizationContext
	{
		private readonly BlockingCollection<(Action Work, bool Counted)> _queue = new BlockingCollection<(Action, bool)>();
		private readonly Thread _thread;
		private int _pending;

		/// <summary>
		/// The thread keeps the process' default culture (the phone's language), as a phone's
		/// main thread does, so an app that changes the default changes it.
		/// </summary>
		public Looper()
		{
			_thread = new Thread(Loop) { IsBackground = true, Name = "main" };
			MainLooper = this;
			_thread.Start();
		}

		public static Looper MainLooper { get; private set; }

		public bool IsCurrentThread => Thread.CurrentThread == _thread;

		/// <summary>No counted work is queued or running.</summary>
		public bool IsIdle => Volatile.Read(ref _pending) == 0;

		public Exception Crash { get; private set; }

		public event Action<Exception> Crashed;

		/// <summary>Raised on the main thread each time the queue runs empty after counted work.</summary>
		public event Action Drained;

		public void Post(Action work, bool background = false)
		{
			if (!background)
				Interlocked.Increment(ref _pending);
			try
			{
				_queue.Add((work, !background));
			}
			catch (InvalidOperationException)
			{
				// The app has ended: nothing runs any more.
				if (!background)
					Interlocked.Decrement(ref _pending);
			}
		}

		public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

		public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

		/// <summary>Runs func on the main thread and returns its result to the calling thread.</summary>
		public T Invoke<T>(Func<T> func, bool background = false)
		{
			if (IsCurrentThread)
				return func();
			var done = new TaskCompletionSourceSlim<T>();
			Post(() =>
			{
				try { done.Set(func()); }
				catch (Exception e) { done.Fail(e); }
			}, background);
			return done.Wait(() => _queue.IsAddingCompleted);
		}

		public void Quit() => _queue.CompleteAdding();

		private void Loop()
		{
			SetSynchronizationContext(this);
			bool ranCounted = false;
			foreach (var (work, counted) in _queue.GetConsumingEnumerable())
			{
				try
				{
					work();
					if (counted)
						ranCounted = true;
					if (ranCounted && _queue.Count == 0)
					{
						ranCounted = false;
						Drained?.Invoke();
					}
				}
				catch (Exception e)
				{
					Crash = e;
					_queue.CompleteAdding();
					Crashed?.Invoke(e);
					return;
				}
				finally
				{
					if (counted)
						Interlocked.Decrement(ref _pending);
				}
			}
		}

		private sealed class TaskCompletionSourceSlim<T>
		{
			private readonly ManualResetEventSlim _set = new ManualResetEventSlim();
			private T _value;
			private Exception _error;

			public void Set(T value) { _value = value; _set.Set(); }

			public void Fail(Exception e) { _error = e; _set.Set(); }

			public T Wait(Func<bool> ended)
			{
				while (!_set.Wait(100))
					if (ended())
						throw new InvalidOperationException("The main thread has ended.");
				if (_error != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(_error);
				return _value;
			}
		}
	}
}
