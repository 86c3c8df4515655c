using System;
using System.IO;

internal sealed partial class PositionStream : Stream
{
	private Stream baseStream;

	private long streamPosition;

	public override bool CanRead
	{
		get
		{
			return baseStream.CanRead;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return baseStream.CanWrite;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return baseStream.CanSeek;
		}
	}

	public override long Length
	{
		get
		{
			return baseStream.Length;
		}
	}

	public override long Position
	{
		get
		{
			return streamPosition;
		}
		set
		{
			streamPosition = value;
		}
	}

	public PositionStream(Stream stream)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(ResourceStrings.tds(115030875));
		}
		baseStream = GetBaseStream(stream);
	}

	public override void Flush()
	{
		baseStream.Flush();
	}

	public override void SetLength(long value)
	{
		baseStream.SetLength(value);
	}

	public override void Close()
	{
		baseStream.Close();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		long position = baseStream.Position;
		baseStream.Position = streamPosition;
		int result = baseStream.Read(buffer, offset, count);
		streamPosition = baseStream.Position;
		baseStream.Position = position;
		return result;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		long position = baseStream.Position;
		baseStream.Position = streamPosition;
		baseStream.Write(buffer, offset, count);
		streamPosition = baseStream.Position;
		baseStream.Position = position;
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		long basePosition = 0L;
		if (origin == SeekOrigin.Current)
		{
			basePosition = streamPosition;
		}
		else if (origin == SeekOrigin.End)
		{
			basePosition = Length;
		}
		streamPosition = checked(basePosition + offset);
		return streamPosition;
	}

	private static Stream GetBaseStream(Stream stream)
	{
		return stream is PositionStream positionStream ? positionStream.baseStream : stream;
	}
}
