using System.IO;
using System.Text;

public abstract class NullTextWriter : TextWriter
{
    private static readonly NullTextWriter instance = new Utf8TextWriter();

    private sealed class Utf8TextWriter : NullTextWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
