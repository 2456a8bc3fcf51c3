namespace NotepadMainPage
{
    using Microsoft.Phone.Controls;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ViewInstructionsPage : PhoneApplicationPage
    {
        internal Grid LayoutRoot;
        internal StackPanel TitlePanel;
        internal TextBlock PageTitle;
        internal Grid ContentPanel;
        internal TextBlock instrucMess;
        internal HyperlinkButton BacklinkButton;
        private bool _contentLoaded;

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/NotepadMainPage;component/ViewInstructionsPage.xaml", UriKind.Relative));
                this.LayoutRoot = (Grid) base.FindName("LayoutRoot");
                TitlePanel = (StackPanel)base.FindName("TitlePanel");
                PageTitle = (TextBlock)base.FindName("PageTitle");
                ContentPanel = (Grid)base.FindName("ContentPanel");
                instrucMess = (TextBlock)base.FindName("instrucMess");
                BacklinkButton = (HyperlinkButton)base.FindName("BacklinkButton");
            }
        }
    }
}
