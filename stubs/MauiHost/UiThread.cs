// Stand-in for the platform's UI thread: one thread with a work queue, a SynchronizationContext over
// it, and MAUI's IDispatcher (with timers) on top, so the apps' code runs as on a phone or desktop.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace MauiHost;

public sealed class UiThread : IDisposable
{
	readonly BlockingCollection<Action> _queue = new();
	readonly Thread _thread;
	int _busy;

	public UiThread()
	{
		WebRequests.Watch();
		Dispatcher = new UiDispatcher(this);
		_thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
		_thread.Start();
	}

	public UiDispatcher Dispatcher { get; }
	public bool IsCurrent => Thread.CurrentThread == _thread;
	public DateTime LastActivity { get; private set; } = DateTime.UtcNow;
	public Action<Exception>? UnhandledException { get; set; }

	public void Post(Action action)
	{
		if (!_queue.IsAddingCompleted)
			_queue.Add(action);
	}

	/// <summary>Runs a function on the UI thread and waits for its result.</summary>
	public T Invoke<T>(Func<T> func)
	{
		if (IsCurrent)
			return func();
		var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
		Post(() =>
		{
			try { done.SetResult(func()); }
			catch (Exception e) { done.SetException(e); }
		});
		return done.Task.GetAwaiter().GetResult();
	}

	public void Invoke(Action action) => Invoke(() => { action(); return 0; });

	/// <summary>Waits until the app has been idle for <paramref name="quiet"/> (no UI work, no web request, no
	/// background work started or finished), at most <paramref name="max"/>.</summary>
	public void WaitIdle(TimeSpan quiet, TimeSpan max)
	{
		var until = DateTime.UtcNow + max;
		var background = ThreadPool.CompletedWorkItemCount;
		var quietSince = DateTime.UtcNow;
		while (DateTime.UtcNow < until)
		{
			var now = DateTime.UtcNow;
			if (_queue.Count > 0 || Volatile.Read(ref _busy) != 0 || WebRequests.InFlight > 0 || now - WebRequests.LastAnswer < quiet
				|| ThreadPool.PendingWorkItemCount > 0 || ThreadPool.CompletedWorkItemCount != background)
			{
				background = ThreadPool.CompletedWorkItemCount;
				quietSince = now;
			}
			else if (now - quietSince >= quiet && now - LastActivity >= quiet)
				return;
			Thread.Sleep(10);
		}
	}

	void Loop()
	{
		SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(this));
		foreach (var action in _queue.GetConsumingEnumerable())
		{
			Interlocked.Exchange(ref _busy, 1);
			try { action(); }
			catch (Exception e) { UnhandledException?.Invoke(e); }
			finally
			{
				LastActivity = DateTime.UtcNow;
				Interlocked.Exchange(ref _busy, 0);
			}
		}
	}

	public void Dispose() => _queue.CompleteAdding();

	sealed class UiSynchronizationContext(UiThread ui) : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object? state) => ui.Post(() => d(state));
		public override void Send(SendOrPostCallback d, object? state) => ui.Invoke(() => d(state));
		public override SynchronizationContext CreateCopy() => this;
	}
}

public sealed class UiDispatcher(UiThread ui) : IDispatcher
{
	public bool IsDispatchRequired => !ui.IsCurrent;

	public bool Dispatch(Action action)
	{
		ui.Post(action);
		return true;
	}

	public bool DispatchDelayed(TimeSpan delay, Action action)
	{
		Timer? timer = null;
		timer = new Timer(_ => { timer?.Dispose(); ui.Post(action); }, null, delay, Timeout.InfiniteTimeSpan);
		return true;
	}

	public IDispatcherTimer CreateTimer() => new UiTimer(ui);

	sealed class UiTimer(UiThread ui) : IDispatcherTimer
	{
		Timer? _timer;

		public TimeSpan Interval { get; set; }
		public bool IsRepeating { get; set; } = true;
		public bool IsRunning => _timer is not null;
		public event EventHandler? Tick;

		public void Start()
		{
			Stop();
			_timer = new Timer(_ => ui.Post(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
		}

		public void Stop()
		{
			_timer?.Dispose();
			_timer = null;
		}

		void OnTick()
		{
			if (_timer is null)
				return;
			if (!IsRepeating)
				Stop();
			Tick?.Invoke(this, EventArgs.Empty);
		}
	}
}

public sealed class UiDispatcherProvider(UiDispatcher dispatcher) : IDispatcherProvider
{
	// Every thread gets the UI dispatcher, so a change made on a worker thread is moved to the UI thread.
	public IDispatcher? GetForCurrentThread() => dispatcher;
}

/// <summary>Counts the app's web requests under way (System.Net.Http's diagnostic events), so that a
/// command's result is read after the answers it waits for have arrived.</summary>
static class WebRequests
{
	static int _inFlight;

	public static int InFlight => Volatile.Read(ref _inFlight);

	/// <summary>When the last answer arrived: its body is still being read for a moment after.</summary>
	public static DateTime LastAnswer { get; private set; }

	static WebRequests() => System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new Observer<System.Diagnostics.DiagnosticListener>(listener =>
	{
		if (listener.Name == "HttpHandlerDiagnosticListener")
			listener.Subscribe(new Observer<KeyValuePair<string, object?>>(e =>
			{
				if (e.Key.EndsWith(".Start", StringComparison.Ordinal))
					Interlocked.Increment(ref _inFlight);
				else if (e.Key.EndsWith(".Stop", StringComparison.Ordinal))
				{
					LastAnswer = DateTime.UtcNow;
					Interlocked.Decrement(ref _inFlight);
				}
			}), (name, _, _) => name is "System.Net.Http.HttpRequestOut" or "System.Net.Http.HttpRequestOut.Start" or "System.Net.Http.HttpRequestOut.Stop");
	}));

	public static void Watch() { }

	sealed class Observer<T>(Action<T> next) : IObserver<T>
	{
		public void OnNext(T value) => next(value);
		public void OnError(Exception error) { }
		public void OnCompleted() { }
	}
}
