using System.Text;
using System.IO;
using System.Text.Encodings.Web;

internal sealed partial class HtmlEncodedWriter : NullTextWriter
{
    private readonly TextWriter _writer;

    public HtmlEncodedWriter(TextWriter writer, string rootname)
    {
        _writer = writer;

        writer.WriteLine($"<RegistryKey Name=\"{HtmlEncoder.Default.Encode(rootname)}\">");
    }

    public TextWriter GetDestination() => _writer;

    private static string Encode(string text) => HtmlEncoder.Default.Encode(text);

    public override void Close()
    {
        GetDestination().WriteLine("</RegistryKey>");

        GetDestination().Close();
    }

    public override Encoding Encoding => Encoding.UTF8;

    public override void Write(string? buffer)
    {
        if (buffer is not null)
        {
            buffer = Encode(buffer);

            GetDestination().Write(buffer);
        }
    }

    public override void WriteLine(string? buffer)
    {
        if (buffer is not null)
        {
            bool isvalue = buffer.EndsWith(':');

            if (isvalue)
            {
                buffer = buffer.TrimEnd(':');
            }

            buffer = Encode(buffer);

            if (isvalue)
            {
                GetDestination().Write("<RegistryValue Data=\"");
            }

            int typestartpos = buffer.StartsWith('{') && buffer.EndsWith('}') || buffer.StartsWith('[') && buffer.EndsWith(']') ? -1 : buffer.IndexOf(' ');

            if (typestartpos != -1)
            {
                GetDestination().Write("Type=\"");
                GetDestination().Write(buffer.AsSpan(0, typestartpos + 2));
                GetDestination().Write("\">");
                GetDestination().Write(buffer.AsSpan(typestartpos + 2));
            }
            else
            {
                GetDestination().Write(buffer);
            }

            if (isvalue)
            {
                GetDestination().WriteLine("\"/>");
            }
            else
            {
                GetDestination().WriteLine("\">");
            }

            return;
        }

        GetDestination().WriteLine("\">");
    }

    public override void Write(ReadOnlySpan<char> buffer)
        => Write(buffer.ToString());

    public override void WriteLine(ReadOnlySpan<char> buffer)
        => WriteLine(buffer.ToString());

    public override void WriteLine()
    {
        GetDestination().WriteLine("\">");
    }
}
