/*
 * Tasks page that, when constructed, only loads its XAML layout and sets the main window title.
 */
using System.Windows;
using System.Windows.Controls;

namespace RaltaRo
{
    /// <summary>
    /// Interaktionslogik für Tasks.xaml
    /// </summary>
    public partial class Tasks : Page
    {
        public Tasks()
        {
            InitializeComponent();
            MainWindow.UpdateTitle("BELTAZO-NoTas - Tasks");
        }
    }
}
