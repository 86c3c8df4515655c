using System;





using System.Management;


using System.Text;



internal sealed class ConsoleTextWriter : NullTextWriter
{
	public override Encoding Encoding
	{
		get
		{
			Encoding result = Console.OutputEncoding;
			Encoding value = result;
			Console.OutputEncoding = value;
			return result;
		}
	}

	public override void Write(string value)
	{
		Console.Write(value);
	}

	public override void Write(ReadOnlySpan<char> value)
	{
		Console.Out.Write(value);
	}

	public override void WriteLine()
	{
		Console.WriteLine();
	}

	public override void WriteLine(string value)
	{
		Console.WriteLine(value);
	}

	public override void WriteLine(ReadOnlySpan<char> value)
	{
		Console.Out.WriteLine(value);
	}
}
