using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.Intrinsics.X86;
using Ralverio.ImageMounter.IO.Native;

internal static class Importer
{
    /// <summary>
    /// Whether this machine runs as the root partition of a Microsoft hypervisor, so virtual
    /// machines can start here: the hypervisor interface is "Hv#1" (CPUID leaf 0x40000001) and
    /// grants CreatePartitions (leaf 0x40000003, EBX bit 0).
    /// </summary>
    public static bool IsHypervisorPresent()
        => NativeStruct.HypervisorId != null
            && X86Base.CpuId(0x40000001, 0).Eax == 0x31237648
            && (X86Base.CpuId(0x40000003, 0).Ebx & 1) != 0;

    /// <summary>
    /// Asks for a new password or key file, starting from the template path. The file is added to
    /// the list's items and returned; a cancelled dialog adds nothing and gives null.
    /// </summary>
    internal static async Task<PasswordFile> EditAsync(DataGridBinder<PasswordFile> list, string template)
    {
        var file = await EditAsync(list, new PasswordFile { Path = template });

        if (file != null)
        {
            ((IList<PasswordFile>)list.ItemGrid.ItemsSource).Add(file);
        }

        return file;
    }

    /// <summary>
    /// Asks for the file that the entry names; a cancelled dialog leaves it as it was and gives
    /// null.
    /// </summary>
    internal static Task<PasswordFile> EditAsync(DataGridBinder<PasswordFile> list, PasswordFile file)
    {
        var dialog = new Microsoft.Win32.OpenFileDialog { FileName = file.Path };

        if (dialog.ShowDialog(list) != true)
        {
            return Task.FromResult<PasswordFile>(null);
        }

        file.Path = dialog.FileName;

        return Task.FromResult(file);
    }
}
