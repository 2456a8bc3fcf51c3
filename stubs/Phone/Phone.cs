// Stand-in for the Windows Phone runtime, which no registry serves and which doesn't run here:
// navigation, pages, the application bar, the application's lifetime and the network type, with only
// the members that NotepadMainPage's code and XAML use.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone;
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }

    public class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame) { this.frame = frame; }

        public bool Navigate(Uri source) => frame.Navigate(source);

        public void GoBack() => frame.GoBack();
    }
}

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// Finds a page by the x:Class of its XAML in the application's assembly and keeps the pages that
    /// were left on a back stack, so that GoBack shows the same instance again.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame() { Application.Current.Frame = this; }

        public bool CanGoBack => backStack.Count > 0;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            Assembly app = Application.Current.GetType().Assembly;
            var xaml = XamlLoader.Read(app, parts[0].TrimStart('/'));
            if (xaml == null)
            {
                var failed = new NavigationFailedEventArgs();
                NavigationFailed?.Invoke(this, failed);
                if (failed.Handled) return false;
                throw new InvalidOperationException("找不到页面 " + source);
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(xaml.Attribute(XamlLoader.X + "Class").Value, true));
            page.NavigationService = new NavigationService(this);
            if (parts.Length > 1)
            {
                foreach (string pair in parts[1].Split('&'))
                {
                    string[] kv = pair.Split('=', 2);
                    page.NavigationContext.QueryString[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                }
            }
            if (Content != null) backStack.Push((PhoneApplicationPage)Content);
            Show(page);
            return true;
        }

        public void GoBack()
        {
            if (backStack.Count == 0) throw new InvalidOperationException("没有可返回的页面");
            Show(backStack.Pop());
        }

        void Show(PhoneApplicationPage page)
        {
            Content = page;
            var e = new NavigationEventArgs();
            page.OnNavigatedTo(e);
            Navigated?.Invoke(this, e);
            page.RaiseLoaded();
        }
    }

    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; } = new NavigationContext();
        public Shell.ApplicationBar ApplicationBar { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class Pivot : ItemsControl { }

    public class PivotItem : ContentControl { public object Header { get; set; } }
}

namespace Microsoft.Phone.Shell
{
    public class ApplicationBar
    {
        public List<object> Buttons { get; } = new List<object>();
    }

    public class ApplicationBarIconButton : ITappable
    {
        public string Text { get; set; }
        public event EventHandler Click;

        bool ITappable.CanTap => true;
        void ITappable.Tap() => Click?.Invoke(this, EventArgs.Empty);
    }

    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs { }

    public class ClosingEventArgs : EventArgs { }

    public class ActivatedEventArgs : EventArgs { }

    public class DeactivatedEventArgs : EventArgs { }

    /// <summary>Raises Launching when the phone starts the app and Closing when back leaves its first page.</summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }

        public static PhoneApplicationService Current { get; private set; }
        /// <summary>
        /// Only stored in this stub. On the phone, Disabled stops the screen from locking while the
        /// user is idle.
        /// </summary>
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        /// <summary>
        /// Activated and Deactivated are never raised in this stub. On the phone they are raised
        /// when the app returns from the background or goes to it.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());

        internal void Close() => Closing?.Invoke(this, new ClosingEventArgs());
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    // The values that the phone shares with System.Net.NetworkInformation.NetworkInterfaceType.
    public enum NetworkInterfaceType { None = 0, Ethernet = 6, Wireless80211 = 71, MobileBroadbandGsm = 145, MobileBroadbandCdma = 146 }

    public static class NetworkInterface
    {
        /// <summary>The type of the first of this machine's interfaces that is up and is no loopback or tunnel.</summary>
        public static NetworkInterfaceType NetworkInterfaceType
        {
            // Reports the first up interface of the host machine that is not loopback or tunnel,
            // cast by its number, so the result can be a value this enum doesn't name. The phone's
            // property reports the phone's own connection.
            get
            {
                foreach (var nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    var type = nic.NetworkInterfaceType;
                    if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up
                        && type != System.Net.NetworkInformation.NetworkInterfaceType.Loopback
                        && type != System.Net.NetworkInformation.NetworkInterfaceType.Tunnel)
                        return (NetworkInterfaceType)(int)type;
                }
                return NetworkInterfaceType.None;
            }
        }
    }
}
