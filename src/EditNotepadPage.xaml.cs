/*
 * Shows one saved note read-only. On load it takes the ID from the query string, fetches the note
 * through NoteSolutionWays and fills the date, weather and content text blocks. The app bar
 * buttons open AddNotePage in edit mode with the same ID, delete the note after confirmation, or
 * go back.
 */
namespace NotepadMainPage
{
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Navigation;

    public class AddNotepadPage : PhoneApplicationPage
    {
        /// <summary>
        /// Set in Loaded, and both edit handlers read note.ID, so they depend on Loaded having run.
        /// </summary>
        private Note note;
        /// <summary>
        /// Kept as the raw query-string text and parsed with Guid.Parse at each use, which throws
        /// if it is not a GUID.
        /// </summary>
        private string NoteID;
        internal Grid LayoutRoot;
        internal ApplicationBarIconButton Delete;
        internal ApplicationBarIconButton Edit;
        internal ApplicationBarIconButton GoBack;
        internal TextBlock NoteContent;
        internal TextBlock NoteWeather;
        internal Pivot NotePadpivot;
        internal ScrollViewer ContentViewer;
        internal ScrollViewer WeatherViewer;
        internal TextBlock UpdateTime;
        /// <summary>
        /// Stops a second InitializeComponent call from loading the XAML and looking up the
        /// controls again.
        /// </summary>
        private bool _contentLoaded;

        public AddNotepadPage()
        {
            this.InitializeComponent();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // Only OK deletes; Cancel leaves the page as it is.
            if (MessageBox.Show("确定删除日记么？", "删除", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                NoteSolutionWays ns = new NoteSolutionWays();// 实例化数据管理
                ns.DelDiary(Guid.Parse(this.NoteID));
                base.NavigationService.GoBack();
            }
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            base.NavigationService.Navigate(new Uri("/AddNotePage.xaml?ID=" + this.note.ID + "&Way=Edit", UriKind.Relative));
        }

        /// <summary>
        /// Opens the same edit page as Edit_Click, but is raised by a mouse button event.
        /// </summary>
        private void Edict_Click(object sender, MouseButtonEventArgs e)
        {
            base.NavigationService.Navigate(new Uri("/AddNotePage.xaml?ID=" + this.note.ID + "&Way=Edit", UriKind.Relative));
        }

        private void GoBack_Click(object sender, EventArgs e)
        {
            base.NavigationService.GoBack();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The QueryString indexer throws if no ID was passed.
            this.NoteID = base.NavigationContext.QueryString["ID"];
            NoteSolutionWays ns = new NoteSolutionWays();// 实例化数据管理
            this.note = ns.getNoteByID(Guid.Parse(this.NoteID));
            // Only the date part of the update time is shown.
            this.UpdateTime.Text = this.note.Updatetime.ToShortDateString();
            this.NoteWeather.Text = this.note.Noteweather;
            this.NoteContent.Text = this.note.NoteContent;
        }

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Application.LoadComponent(this, new Uri("/NotepadMainPage;component/EditNotepadPage.xaml", UriKind.Relative));
                this.LayoutRoot = (Grid) base.FindName("LayoutRoot");
                NotePadpivot = (Pivot)base.FindName("NotePadpivot");
                UpdateTime = (TextBlock)base.FindName("UpdateTime");
                ContentViewer = (ScrollViewer)base.FindName("ContentViewer");
                NoteContent = (TextBlock)base.FindName("NoteContent");
                WeatherViewer = (ScrollViewer)base.FindName("WeatherViewer");
                NoteWeather = (TextBlock)base.FindName("NoteWeather");
                Edit = (Microsoft.Phone.Shell.ApplicationBarIconButton)base.FindName("Edit");
                Delete = (Microsoft.Phone.Shell.ApplicationBarIconButton)base.FindName("Delete");
                GoBack = (Microsoft.Phone.Shell.ApplicationBarIconButton)base.FindName("GoBack");
            }
        }
    }
}
