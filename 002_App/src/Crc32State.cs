using System;
using System.Security;
using Ralverio.ImageMounter;
using DiscUtils;
using DiscUtils.Ntfs;
using DiscUtils.Streams;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Principal;
using System.Runtime.InteropServices;
using DiscUtils.Iso9660;
using Keys = System.Windows.Forms.Keys;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000C"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed partial class Crc32State
{
    private uint polynomial;
    private long totalBytesRead;
    private bool reverseBits;
    private uint[] table;
    private uint register = 0xffffffff;

    public Crc32State(int polynomial, bool reverse)
    {
        reverseBits = reverse;
        this.polynomial = (uint)polynomial;

        aivn();
    }
}
