using System.Windows;

namespace RaltaRo;

public partial class App : System.Windows.Application
{
}
