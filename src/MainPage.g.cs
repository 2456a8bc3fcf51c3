namespace NotepadMainPage
{
    using Microsoft.Phone.Controls;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;

    public partial class MainPage : PhoneApplicationPage
    {
        internal Grid LayoutRoot;
        internal ListBox NotepadList;
        private bool _contentLoaded;

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/NotepadMainPage;component/MainPage.xaml", UriKind.Relative));
                this.LayoutRoot = (Grid) base.FindName("LayoutRoot");
                NotepadList = (ListBox)base.FindName("NotepadList");
            }
        }
    }
}
