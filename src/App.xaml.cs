using System.Windows;

namespace RaltaRo;

public partial class App : System.Windows.Application
{
    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        ApplyMode();
    }

    /// <summary>
    /// Applies the mode stored by the Settings page: System when IsSystemMode, else Dark or Light
    /// after DarkMode.
    /// </summary>
    public static void ApplyMode()
    {
#pragma warning disable WPF0001
        Current.ThemeMode = RaltaRo.Properties.Settings.Default.IsSystemMode ? ThemeMode.System
            : RaltaRo.Properties.Settings.Default.DarkMode ? ThemeMode.Dark : ThemeMode.Light;
#pragma warning restore WPF0001
    }
}
