/*
 * Windows Phone page showing instructions. Its only behavior is a back button that returns to the
 * previous page in the navigation history.
 */
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace NotepadMainPage
{
    public partial class ViewInstructionsPage : PhoneApplicationPage
    {
        public ViewInstructionsPage()
        {
            InitializeComponent();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }
    }
}
