using System;
using System.IO;
using DiscUtils;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.IO.Native;

[Serializable]
internal sealed partial class VirtualDiskFileInfo : System.IO.FileSystemInfo
{
    private readonly string _Name;

    private readonly string _FullName;

    private readonly Func<FileAccess, VirtualDisk> _OpenFunction;

    public VirtualDiskFileInfo(string path, Func<FileAccess, VirtualDisk> openFunction)
    {
        _Name = Path.GetFileName(path);
        _FullName = path;
        _OpenFunction = openFunction ?? OpenRead;
    }

    private VirtualDisk OpenRead(FileAccess access) => DevioServiceFactory.GetDiscUtilsVirtualDisk(_FullName, access);

    public VirtualDisk OpenVirtualDisk(FileAccess access) => _OpenFunction(access);

    public override string Name
    {
        get
        {
            return _Name;
        }
    }

    public override string FullName
    {
        get
        {
            return _FullName;
        }
    }

    public override bool Exists
    {
        get
        {
            return NativeFileIO.TestFileOpen(FullName);
        }
    }

    public override void Delete()
    {
        throw new NotSupportedException();
    }
}
