/*
 * Starts the phone application: hooks the global exception handler, loads the XAML resources and
 * builds the root frame. The frame is created at once but becomes RootVisual only when its first
 * navigation completes, after which that one-shot handler removes itself. With a debugger attached
 * the app shows a frame-rate counter, keeps running while idle, and breaks into the debugger on
 * navigation failures and unhandled exceptions; without one those two handlers do nothing. The
 * launch, activate, deactivate and close handlers are empty.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace NotepadMainPage
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 全局异常处理程序。
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // 电话特定的初始化
            InitializePhoneApplication();

            // 在调试模式下显示图形分析信息。
            if (Debugger.IsAttached)
            {
                // 显示当前帧速率计数器。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 阻止在调试模式下关闭应用程序的空闲检测。
                // 此设置仅限于调试方案，
                // 因此，应用程序仍会在用户手动结束应用程序时正常关闭。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        // 应用程序启动(例如，从“开始”菜单)时执行的代码
        // 此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 应用程序激活(已切换到前台)时执行的代码
        // 此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 应用程序停用(发送到后台)时执行的代码
        // 此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 应用程序关闭(例如，用户点击“后退”)时执行的代码
        // 此代码在应用程序停用时不执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger the failure is not marked handled here and nothing else happens.
            if (Debugger.IsAttached)
            {
                // 导航已失败；强行进入调试器
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码；强行进入调试器
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set, so outside the debugger this code leaves the exception
            // unhandled.
            if (Debugger.IsAttached)
            {
                // 出现未处理异常；强行进入调试器
                Debugger.Break();
            }
        }

        #region 电话应用程序初始化

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 请勿向此方法添加任何其他代码
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不将它设置为 RootVisual；这允许初始
            // 屏幕保持活动状态，直到准备呈现应用程序。
            RootFrame = new PhoneApplicationFrame();
            // Must be attached before the first navigation starts, or the frame would never become
            // RootVisual.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航失败
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保我们不再次初始化
            phoneApplicationInitialized = true;
        }

        // 请勿向此方法添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 将 RootVisual 设置为允许在需要时呈现应用程序的 PhoneApplicationFrame。
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 取消事件处理程序的注册，因为应仅执行用于初始化应用程序的一次性过程
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
