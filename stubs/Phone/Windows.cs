// Stand-in for the Silverlight part of the Windows Phone runtime, which no registry serves and which
// doesn't run here: the System.Windows types, with only the members that NotepadMainPage's code and
// XAML use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Phone;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    public class Application
    {
        internal PhoneApplicationFrame Frame;

        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Builds component from "/Assembly;component/Path.xaml", embedded in that assembly.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            XamlLoader.Load(component, XamlLoader.Read(Assembly.Load(parts[0]), parts[1]));
        }

        /// <summary>True when a handler marked the exception handled.</summary>
        internal bool Handle(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = e };
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }

    public class Settings { public bool EnableFrameRateCounter { get; set; } }

    public class RoutedEventArgs : EventArgs { }

    public enum TextAlignment { Center, Left, Right }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    /// <summary>Asks on the console: OKCancel reads "ok" or "cancel" from the next line.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, "", MessageBoxButton.OK);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("【" + caption + "】" + messageBoxText + (button == MessageBoxButton.OK ? "" : " (ok / cancel)"));
            if (button == MessageBoxButton.OK) return MessageBoxResult.OK;
            return Console.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    public class UIElement
    {
        /// <summary>What the screen shows inside this element.</summary>
        internal virtual IEnumerable Parts => Array.Empty<object>();
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope = new Dictionary<string, object>();

        public string Name { get; set; }
        public object Tag { get; set; }
        public event EventHandler<RoutedEventArgs> Loaded;

        public object FindName(string name) => NameScope.TryGetValue(name, out object found) ? found : null;

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public class DataTemplate
    {
        internal XElement Xaml;
        internal object Root;

        internal object LoadContent(object item) => XamlLoader.Build(Xaml, Root, new Dictionary<string, object>(), item);
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        internal override IEnumerable Parts => Children;
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement, ITappable
    {
        public string Text { get; set; } = "";
        public TextAlignment TextAlignment { get; set; }
        public event EventHandler<MouseButtonEventArgs> MouseLeftButtonUp;

        bool ITappable.CanTap => MouseLeftButtonUp != null;
        void ITappable.Tap() => MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs());
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";

        /// <summary>
        /// Returns true without moving focus. Silverlight's Focus moves keyboard focus and returns
        /// false when it can't.
        /// </summary>
        public bool Focus() => true;
    }

    public class Image : FrameworkElement { public object Source { get; set; } }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
        internal override IEnumerable Parts => new[] { Content };
    }

    public class HyperlinkButton : ContentControl, ITappable
    {
        public event EventHandler<RoutedEventArgs> Click;

        bool ITappable.CanTap => true;
        void ITappable.Tap() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class ScrollViewer : ContentControl { }

    public class ItemsControl : FrameworkElement
    {
        public List<object> Items { get; } = new List<object>();
        internal override IEnumerable Parts => Items;
    }

    /// <summary>Setting ItemsSource makes one item from ItemTemplate per element of the source.</summary>
    public class ListBox : ItemsControl
    {
        IEnumerable itemsSource;

        public DataTemplate ItemTemplate { get; set; }
        /// <summary>
        /// Never raised in this stub. A ListBox raises it when the user selects an item.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                Items.Clear();
                // Needs ItemTemplate set first and a non-null value, and copies the items only
                // once, so later changes to an observable source aren't shown. Silverlight's
                // ListBox accepts null, works without a template and follows collection changes.
                foreach (object item in value) Items.Add(ItemTemplate.LoadContent(item));
            }
        }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs { }
}
