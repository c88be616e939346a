/*
 * A page that loads its markup and sets the main window title.
 */
using System.Windows;
using System.Windows.Controls;

namespace RaltaRo;

public partial class Drawings : Page
{
    public Drawings()
    {
        InitializeComponent();
        MainWindow.UpdateTitle("BELTAZO-NoTas - Drawings");
    }
}
