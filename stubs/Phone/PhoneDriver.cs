// Part of the Windows Phone runtime stand-in: the phone's UI thread and screen, which the phone host
// and the tests share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone
{
    internal interface ITappable
    {
        bool CanTap { get; }
        void Tap();
    }

    /// <summary>
    /// Starts an app on the calling thread, which becomes its UI thread, shows the current page as
    /// text with a number for each element that can be tapped or typed into, and runs the work that
    /// the app queues on this SynchronizationContext until nothing is pending. An exception on the UI
    /// thread goes to Application.UnhandledException; unhandled, it ends the app.
    /// </summary>
    public class PhoneDriver : SynchronizationContext
    {
        readonly Queue<Action> queue = new Queue<Action>();
        int pending;

        public PhoneDriver(Func<Application> createApp, string startPage)
        {
            SetSynchronizationContext(this);
            App = createApp();
            Run(() =>
            {
                foreach (var service in Services) service.Launch();
                App.Frame.Navigate(new Uri(startPage, UriKind.Relative));
            });
        }

        public Application App { get; }

        IEnumerable<PhoneApplicationService> Services => App.ApplicationLifetimeObjects.OfType<PhoneApplicationService>();

        /// <summary>The elements that the last Screen() numbered, the first at index 0.</summary>
        public List<object> Elements { get; } = new List<object>();

        public string Screen()
        {
            Elements.Clear();
            var screen = new StringBuilder();
            var page = (PhoneApplicationPage)App.Frame.Content;
            Show(page.Content, screen);
            foreach (object button in page.ApplicationBar?.Buttons ?? new List<object>()) Show(button, screen);
            return screen.ToString();
        }

        public void Tap(int number) => Run(() => ((ITappable)Elements[number - 1]).Tap());

        public void Type(int number, string text)
        {
            if (Elements[number - 1] is TextBox box) box.Text = text;
        }

        /// <summary>The phone's back key: false when it left the first page and so ended the app.</summary>
        public bool Back()
        {
            bool canGoBack = App.Frame.CanGoBack;
            Run(() =>
            {
                if (canGoBack) App.Frame.GoBack();
                else foreach (var service in Services) service.Close();
            });
            return canGoBack;
        }

        /// <summary>Runs queued work until none is queued and no asynchronous operation is pending.</summary>
        public void Pump()
        {
            while (true)
            {
                Action work;
                lock (queue)
                {
                    while (queue.Count == 0)
                    {
                        if (pending == 0) return;
                        if (!Monitor.Wait(queue, 120000)) throw new TimeoutException("UI 线程上的操作未完成");
                    }
                    work = queue.Dequeue();
                }
                Do(work);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue)
            {
                queue.Enqueue(() => d(state));
                Monitor.PulseAll(queue);
            }
        }

        public override void OperationStarted()
        {
            lock (queue) pending++;
        }

        public override void OperationCompleted()
        {
            lock (queue)
            {
                pending--;
                Monitor.PulseAll(queue);
            }
        }

        void Run(Action work)
        {
            Do(work);
            Pump();
        }

        void Do(Action work)
        {
            try
            {
                work();
            }
            catch (Exception e) when (App.Handle(e))
            {
            }
        }

        void Show(object part, StringBuilder screen)
        {
            string text = part switch
            {
                TextBlock block => block.Text,
                TextBox box => "[文本框] " + box.Text,
                HyperlinkButton link => link.Content as string,
                ApplicationBarIconButton button => button.Text,
                Image image => "[图片 " + image.Source + "]",
                PivotItem item => "== " + item.Header + " ==",
                _ => null
            };
            if (part is TextBox || (part as ITappable)?.CanTap == true)
            {
                Elements.Add(part);
                text = "[" + Elements.Count + "] " + text;
            }
            if (!string.IsNullOrEmpty(text)) screen.AppendLine(text);
            if (part is ListBox list)
            {
                foreach (object item in list.Items)
                {
                    screen.AppendLine("----");
                    Show(item, screen);
                }
            }
            else if (part is UIElement element)
            {
                foreach (object inner in element.Parts) Show(inner, screen);
            }
        }
    }
}
