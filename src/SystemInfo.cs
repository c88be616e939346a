using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace RaltaRo;

/// <summary>
/// Facts about this machine for the info panel of the Settings page.
/// </summary>
public static class SystemInfo
{
    public static string GetOperatingSystemInfo()
    {
        return RuntimeInformation.OSDescription;
    }

    public static string GetCpuName()
    {
        using RegistryKey? key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
        // A missing key or value falls back to the environment variable, then to "Unknown", so
        // this never returns null.
        return key?.GetValue("ProcessorNameString")?.ToString()?.Trim() ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? "Unknown";
    }

    public static int GetCpuThreads()
    {
        return Environment.ProcessorCount;
    }

    public static string GetRamSize()
    {
        // Bytes over 1024³, to one decimal: 17179869184 bytes gives "16.0 GB".
        return $"{GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024.0 * 1024 * 1024):0.0} GB";
    }
}
