using System.Configuration;

namespace RaltaRo.Properties;

/// <summary>
/// The user's view and mode choices, stored per user by the settings provider.
/// </summary>
internal sealed partial class Settings : ApplicationSettingsBase
{
    private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

    public static Settings Default => defaultInstance;

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool IsGridView
    {
        get => (bool)this[nameof(IsGridView)];
        set => this[nameof(IsGridView)] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool IsSystemMode
    {
        get => (bool)this[nameof(IsSystemMode)];
        set => this[nameof(IsSystemMode)] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool DarkMode
    {
        get => (bool)this[nameof(DarkMode)];
        set => this[nameof(DarkMode)] = value;
    }
}
