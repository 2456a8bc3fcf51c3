namespace NotepadMainPage
{
    using System;
    using System.Diagnostics;
    using System.Windows;

    public partial class App : Application
    {
        private bool _contentLoaded;

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/NotepadMainPage;component/App.xaml", UriKind.Relative));
            }
        }
    }
}
