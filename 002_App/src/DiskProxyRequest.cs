/*
 * Value type holding a disk offset, IMDPROXY_FLAGS and a DiskSize alongside two fixed-size raw
 * blocks, compared by value through IEquatable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ralverio.ImageMounter.Devio;

internal partial struct DiskProxyRequest : IEquatable<DiskProxyRequest>
{
	private CompactBlock compactBlock;

	private readonly long offset;

	private readonly IMDPROXY_FLAGS flags;

	private ExtendedBlock extendedBlock;

	public long DiskSize { readonly get; init; }

	/// <summary>
	/// Size = 96 reserves 96 bytes although only one byte field is declared, so the layout sets the
	/// struct's size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 96)]
	[UnsafeValueType]
	public struct ExtendedBlock
	{
		public byte firstByte;
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[UnsafeValueType]
	public struct CompactBlock
	{
		public byte firstByte;
	}
}
