namespace NotepadMainPage
{
    using Microsoft.Phone.Controls;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;

    public partial class AddNotePage : PhoneApplicationPage
    {
        internal Grid LayoutRoot;
        internal TextBlock Status;
        internal TextBlock statusMess;
        internal TextBlock UpdateTime;
        internal TextBlock CityText;
        internal TextBlock NoteWeather;
        internal TextBlock qiwen;
        internal StackPanel WeatherPanel;
        internal TextBlock WeatherMess;
        internal TextBlock AllWeatherMess;
        internal TextBlock qualityMess;
        internal TextBox TheamTextBox;
        internal TextBox NoteContent;
        private bool _contentLoaded;

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/NotepadMainPage;component/AddNotePage.xaml", UriKind.Relative));
                this.LayoutRoot = (Grid) base.FindName("LayoutRoot");
                Status = (TextBlock)base.FindName("Status");
                statusMess = (TextBlock)base.FindName("statusMess");
                UpdateTime = (TextBlock)base.FindName("UpdateTime");
                CityText = (TextBlock)base.FindName("CityText");
                NoteWeather = (TextBlock)base.FindName("NoteWeather");
                qiwen = (TextBlock)base.FindName("qiwen");
                WeatherPanel = (StackPanel)base.FindName("WeatherPanel");
                WeatherMess = (TextBlock)base.FindName("WeatherMess");
                AllWeatherMess = (TextBlock)base.FindName("AllWeatherMess");
                qualityMess = (TextBlock)base.FindName("qualityMess");
                TheamTextBox = (TextBox)base.FindName("TheamTextBox");
                NoteContent = (TextBox)base.FindName("NoteContent");
            }
        }
    }
}
