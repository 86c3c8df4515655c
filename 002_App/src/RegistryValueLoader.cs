using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Win32;

/// <summary>
/// The images to mount again at the next start, kept in the current user's registry as one
/// value each, in the JSON form of <see cref="MountOptions.ToString"/>.
/// </summary>
internal static class RegistryValueLoader
{
    private static readonly string KeyPath = @"Software\" + typeof(RegistryValueLoader).Assembly.GetName().Name + @"\Mounts";

    private static List<MountOptions> values;

    /// <summary>
    /// The saved images, once <see cref="LoadAsync"/> has read them.
    /// </summary>
    internal static List<MountOptions> Values => values;

    public static bool IsLoaded() => values != null;

    public static Task LoadAsync() => Task.Run(() =>
    {
        using var key = Registry.CurrentUser.OpenSubKey(KeyPath);
        values = key?.GetValueNames()
            .Select(name => JsonSerializer.Deserialize<MountOptions>((string)key.GetValue(name)))
            .ToList() ?? [];
    });

    /// <summary>
    /// Writes the list in place of the saved one.
    /// </summary>
    public static void SaveValues()
    {
        if (values is null)
        {
            return;
        }

        Registry.CurrentUser.DeleteSubKeyTree(KeyPath, throwOnMissingSubKey: false);
        using var key = Registry.CurrentUser.CreateSubKey(KeyPath);
        for (var i = 0; i < values.Count; i++)
        {
            key.SetValue(i.ToString(CultureInfo.InvariantCulture), values[i].ToString());
        }
    }
}
