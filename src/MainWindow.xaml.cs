using System.Windows;
using System.Windows.Controls;

namespace RaltaRo;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        // Create makes only what is missing, so both run on every start, before the first page.
        DataHandler.Create();
        DataHandler.Load();
        MainFrame.Navigate(new Uri("Notes.xaml", UriKind.Relative));
    }

    public static void UpdateTitle(string title)
    {
        Application.Current.MainWindow.Title = title;
    }

    /// <summary>
    /// Each button's Tag names the page it opens.
    /// </summary>
    private void Nav_Click(object sender, RoutedEventArgs e)
    {
        MainFrame.Navigate(new Uri((string)((Button)sender).Tag, UriKind.Relative));
    }
}
