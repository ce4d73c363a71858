// The stand-in phone's platform half: what Xamarin.Forms asks of a platform (main thread, timers,
// sizes, resources, saved properties), done in a console program.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace birthData.Host
{
    /// <summary>The phone's main thread: one queue of work, run by whoever pumps it.</summary>
    public class MainLoop : SynchronizationContext
    {
        /// <summary>
        /// Entries flagged Background run like any other but do not count as the app working, so
        /// they never extend Pump's idle deadline.
        /// </summary>
        private readonly BlockingCollection<(Action Work, bool Background)> queue = new BlockingCollection<(Action, bool)>();
        /// <summary>
        /// Pump resets this to the thread that pumps, which then counts as the main thread.
        /// </summary>
        public Thread Thread { get; private set; } = Thread.CurrentThread;
        public event Action<Exception> Crashed;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((() => d(state), false));

        /// <summary>
        /// On the main thread the callback runs at once. From any other thread it is queued and the
        /// caller blocks until some pump runs it.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) d(state);
            else
            {
                using (var done = new ManualResetEventSlim())
                {
                    queue.Add((() => { try { d(state); } finally { done.Set(); } }, false));
                    done.Wait();
                }
            }
        }

        /// <summary>Work for the main thread; what a timer tick or an animation frame posts (a clock's label) comes by itself too.</summary>
        public void Invoke(Action action) => queue.Add((action, inBackground && Thread.CurrentThread == Thread));
        /// <summary>
        /// True while a background item runs, so work that the item queues through Invoke from the
        /// main thread is background too, and a ticking clock does not keep Pump busy.
        /// </summary>
        private bool inBackground;

        /// <summary>Work that comes by itself (timer ticks, animation frames): it runs, but is not the app working.</summary>
        public void Tick(Action action) => queue.Add((action, true));

        /// <summary>
        /// Operations the context was told have started but not finished; while any are in flight,
        /// Pump waits four times longer.
        /// </summary>
        private int running;
        public override void OperationStarted() => Interlocked.Increment(ref running);
        public override void OperationCompleted() => Interlocked.Decrement(ref running);

        /// <summary>
        /// Runs queued work until the app has done nothing for <paramref name="idleMs"/>, or for longer
        /// while an event handler of the app is still awaiting something.
        /// </summary>
        public void Pump(int idleMs = 300, int maxMs = 30000)
        {
            // Installing the context on the pumping thread makes awaits in app code resume on this
            // queue.
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            var until = DateTime.UtcNow.AddMilliseconds(maxMs);
            // With idleMs 300, pumping stops after 300 ms without app work, or 1200 ms while an
            // operation is in flight; maxMs caps the whole call.
            var idleUntil = DateTime.UtcNow.AddMilliseconds(running > 0 ? 4 * idleMs : idleMs);
            while (DateTime.UtcNow < until && DateTime.UtcNow < idleUntil)
            {
                var wait = (int)Math.Max(0, (idleUntil - DateTime.UtcNow).TotalMilliseconds);
                // Waits for the next item no later than the idle deadline, and returns if none
                // comes.
                if (!queue.TryTake(out var item, wait)) break;
                inBackground = item.Background;
                try { item.Work(); }
                catch (Exception ex) { Crashed?.Invoke(ex); }
                finally { inBackground = false; }
                if (!item.Background)
                    idleUntil = DateTime.UtcNow.AddMilliseconds(running > 0 ? 4 * idleMs : idleMs);
            }
        }
    }

    public class PlatformServices : IPlatformServices
    {
        private readonly MainLoop loop;
        public PlatformServices(MainLoop loop) => this.loop = loop;

        public event Action<Uri> UriOpened;
        public event Action Quit;

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// Device.RuntimePlatform reads Android, so the app takes its Android branches.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Invoke(action);
        public Ticker CreateTicker() => new HostTicker(loop);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Lowercase hex of the MD5 of the UTF-8 text: always 32 characters.
        /// </summary>
        public string GetHash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public string GetMD5Hash(string input) => GetHash(input);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 14;
                case NamedSize.Large: return 18;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 20;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new System.Net.Http.HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => UriOpened?.Invoke(uri);

        /// <summary>Calls back on the main thread every interval (at most once a frame) until it answers false.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // An interval under 16 ms becomes 16. The timer thread only queues a tick, so the
            // callback runs on the main thread when pumped, and stops after its first false
            // answer.
            var period = TimeSpan.FromMilliseconds(Math.Max(16, interval.TotalMilliseconds));
            Timer timer = null;
            var stopped = false;
            timer = new Timer(_ => loop.Tick(() =>
            {
                if (!stopped && !callback())
                {
                    stopped = true;
                    timer.Dispose();
                }
            }), null, period, period);
        }

        public void QuitApplication() => Quit?.Invoke();

        /// <summary>A text's size as a phone with an 8 px wide, 16 px high font would measure it.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // "Hello" measures 40 wide and an empty Entry 100. Width is clipped to a finite
            // constraint, and height is always 20.
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
            double width = Math.Max(8 * text.Length, view is Entry || view is Picker ? 100 : 0);
            if (!double.IsInfinity(widthConstraint)) width = Math.Min(width, Math.Max(widthConstraint, 0));
            return new SizeRequest(new Size(width, 20));
        }

        /// <summary>Animation frames, about every 16 ms, on the main thread.</summary>
        private class HostTicker : Ticker
        {
            private readonly MainLoop loop;
            private Timer timer;

            public HostTicker(MainLoop loop) => this.loop = loop;

            /// <summary>
            /// Frames are queued as ticks, so animations run while pumping without keeping Pump
            /// from going idle.
            /// </summary>
            protected override void EnableTimer() => timer = new Timer(_ => loop.Tick(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    public class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// 1080 by 1920 pixels at a scale of 3 gives the 360 by 640 screen pages are laid out in.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var dictionary = new ResourceDictionary();
            // An empty Label style under each device style key lets lookups of these keys find a
            // style.
            foreach (var key in new[] { Device.Styles.BodyStyleKey, Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                dictionary[key] = new Style(typeof(Label));
            return dictionary;
        }
    }

    /// <summary>Application.Properties, kept in memory for this run of the app.</summary>
    public class PropertiesStore : IDeserializer
    {
        /// <summary>
        /// Copied on save and again on load, so later changes to either dictionary do not reach the
        /// saved values; the values themselves are shared.
        /// </summary>
        private IDictionary<string, object> saved = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
            Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(saved));

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            saved = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }
}
