// Stand-in for the phone platform's part of Xamarin.Forms: main-thread calls run at once, system
// animations are off so animations finish at once, text views get a rough native size, and the
// app's properties are kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xd6.Host
{
    public class HostPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Large => 18,
            NamedSize.Title => 22,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri)
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
        }

        public void QuitApplication()
        {
        }

        /// <summary>
        /// Text takes about 0.6 of its font size a character and 1.3 a line; other views are 40
        /// units square.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            (string text, double fontSize, double padding) = view switch
            {
                Label label => (label.Text, label.FontSize, 0.0),
                Button button => (button.Text, button.FontSize, 16.0),
                Entry entry => (entry.Text, entry.FontSize, 16.0),
                _ => (null, 0.0, 0.0)
            };
            if (fontSize == 0)
                return new SizeRequest(new Size(40, 40));
            var width = Math.Min(widthConstraint, (text ?? "").Length * fontSize * 0.6 + padding);
            return new SizeRequest(new Size(width, fontSize * 1.3 + padding));
        }
    }

    /// <summary>
    /// The phone's screen: 1080 x 1920 pixels at density 2.75, portrait.
    /// </summary>
    public class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Phone.PixelWidth, Phone.PixelHeight);
        public override Size ScaledScreenSize => new Size(Phone.PixelWidth / Phone.Density, Phone.PixelHeight / Phone.Density);
        public override double ScalingFactor => Phone.Density;
    }

    public class HostTicker : Ticker
    {
        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    public class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Application.Properties for the run; a new App in the same run reads what the last one saved.
    /// </summary>
    public class MemoryDeserializer : IDeserializer
    {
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
