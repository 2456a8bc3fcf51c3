/*
 * Shows the list of stored notes and routes to the add, edit and instructions pages. LoadPage
 * fetches the notes from a new NoteSolutionWays, adjusts their image path and theme for display,
 * and binds the list; it runs on load and again after each delete or clear, so the list matches
 * the store. Edit and delete read the note's GUID from the clicked HyperlinkButton's Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace NotepadMainPage
{
    public partial class MainPage : PhoneApplicationPage
    {
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
        }

        private void listItem_SelectChange(object sender, SelectionChangedEventArgs e)
        {
            
        }

        private void link_Click(object sender, RoutedEventArgs e)
        {
            // The Tag is concatenated as the ID query value; a null Tag yields an empty ID.
            NavigationService.Navigate(new Uri("/EditNotepadPage.xaml?ID=" + ((HyperlinkButton )sender).Tag, UriKind.Relative));

        }

        private void AddNotepad_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/AddNotePage.xaml", UriKind.Relative));
        }


        private void ViewInstruction_Click(object sender, EventArgs e)
        {
           NavigationService.Navigate(new Uri("/ViewInstructionsPage.xaml", UriKind.Relative));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoadPage();
        }

        private void DeleteFile_Clock(object sender, RoutedEventArgs e)
        {
           
            if (MessageBox.Show("确定删除日记么？", "删除", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                NoteSolutionWays solution = new NoteSolutionWays();
                // Guid.Parse throws if the Tag text is not a GUID, after the user has already
                // confirmed.
                string id = ((HyperlinkButton)sender).Tag.ToString();
                solution.DelDiary(Guid.Parse(id));
                LoadPage();
            }
            
            
        }

        private void LoadPage()
        {
            NoteSolutionWays solution = new NoteSolutionWays();
            List<Note> noteLists = solution.GetNoteLists();
            foreach (Note note in noteLists)
            {
                try
                {
                    // A null image name also passes this check and becomes "weather/".
                    if (note.WeatherImg != "")
                    {
                        note.WeatherImg = "weather/" + note.WeatherImg;
                    }
                    if (note.NoteTheam == "")
                    {
                        note.NoteTheam = "未定义";
                    }
                    // Themes over five characters are cut and marked: "abcdefg" becomes
                    // "abcde...".
                    if (note.NoteTheam.Length > 5)
                    {
                        note.NoteTheam = note.NoteTheam.Substring(0, 5)+"...";
                    }
                }
                catch
                {
                    // Any exception in these steps, such as a null theme reaching Length, blanks
                    // the image rather than dropping the note from the list.
                    note.WeatherImg = "";
                }
            }

            NotepadList.ItemsSource = noteLists;
        }

        private void Clear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定删除所有日记么？", "删除", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                NoteSolutionWays solution = new NoteSolutionWays();
                solution.ClearAll();
                LoadPage();
            }
        }
    }
}
