using Xunit;

namespace Security.Tests;

public class StreamsTests
{
    private static MemoryStream Counting(int length) => new(Enumerable.Range(0, length).Select(i => (byte)i).ToArray());

    [Fact]
    public void OffsetStream_WindowsTheBaseFromItsOffset_WhereverTheBaseStood()
    {
        var baseStream = Counting(100);
        baseStream.Position = 10;

        var window = new OffsetStream(baseStream, 20);

        Assert.Equal(0, window.Position);
        Assert.Equal(80, window.Length);
        Assert.Equal(20, window.ReadByte());
        Assert.Equal(5, window.Seek(5, SeekOrigin.Begin));
        Assert.Equal(25, window.ReadByte());
        Assert.Equal(79, window.Seek(-1, SeekOrigin.End));
        Assert.Equal(99, window.ReadByte());
    }

    [Fact]
    public void PositionStream_KeepsItsOwnPositionOverASharedBase()
    {
        var baseStream = Counting(50);
        var first = new PositionStream(baseStream);
        var second = new PositionStream(new PositionStream(baseStream));
        var buffer = new byte[3];

        first.Seek(10, SeekOrigin.Begin);
        first.Read(buffer, 0, 3);
        second.Read(buffer, 0, 3);

        Assert.Equal(new byte[] { 0, 1, 2 }, buffer);
        Assert.Equal(13, first.Position);
        Assert.Equal(3, second.Position);
        Assert.Equal(0, baseStream.Position);
    }

    [Fact]
    public void TransformingStream_ReadUndoesWrite_FromAnyPosition()
    {
        var plain = Enumerable.Range(0, 64).Select(i => (byte)(i * 7)).ToArray();
        var stored = new MemoryStream();
        new TransformingStream(stored, 0x5A3C9F11).Write(plain, 0, plain.Length);

        Assert.NotEqual(plain, stored.ToArray());

        var reader = new TransformingStream(stored, 0x5A3C9F11) { Position = 13 };
        var read = new byte[20];
        Assert.Equal(20, reader.Read(read, 0, 20));
        Assert.Equal(plain.Skip(13).Take(20), read);
    }

    [Theory]
    [InlineData("abracadabra abracadabra", "abra", new[] { 0, 7, 12, 19 })]
    [InlineData("aaaaaa", "aa", new[] { 0, 1, 2, 3, 4 })]
    [InlineData("abcdefgh", "xyz", new int[0])]
    [InlineData("ab", "abc", new int[0])]
    public void BoyerMooreSearch_YieldsEveryIndexOfThePattern(string text, string pattern, int[] expected)
    {
        var search = new BoyerMooreSearch(System.Text.Encoding.ASCII.GetBytes(pattern), System.Text.Encoding.ASCII.GetBytes(text));

        Assert.Equal(expected, search.ToArray());
    }
}
