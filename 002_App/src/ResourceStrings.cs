using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using Ralverio.ImageMounter.IO.Native;

internal static class TypeCache
{
	public static readonly Type ObjectType = typeof(object);

	public static readonly Type ValueTypeType = typeof(ValueType);

	public static readonly Type EnumType = typeof(Enum);

	public static readonly Type NullableType = typeof(Nullable<>);

	public static readonly Type VoidType = typeof(void);

	public static readonly Assembly OwnAssembly = typeof(TypeCache).Assembly;

	private static class PrimitiveTypeCodes
	{
		public static readonly Dictionary<Type, int> TypeCodeMap = new Dictionary<Type, int>
		{
			{
				typeof(object),
				7
			},
			{
				typeof(byte),
				12
			},
			{
				typeof(sbyte),
				17
			},
			{
				typeof(short),
				26
			},
			{
				typeof(int),
				1
			},
			{
				typeof(long),
				13
			},
			{
				typeof(ushort),
				16
			},
			{
				typeof(uint),
				3
			},
			{
				typeof(ulong),
				14
			},
			{
				typeof(nint),
				0
			},
			{
				typeof(nuint),
				20
			},
			{
				typeof(float),
				22
			},
			{
				typeof(double),
				8
			},
			{
				typeof(bool),
				15
			},
			{
				typeof(char),
				6
			},
			{
				typeof(string),
				10
			}
		};
	}
}

internal readonly partial struct DiskExtent2 : IComparable<DiskExtent2>, IEquatable<DiskExtent2>
{
	private readonly long offset;

	private readonly long length;

	private readonly long targetOffset;

	private readonly ExtentKind kind;

	private readonly uint flags;

	private static readonly int structSize;

	public DiskExtent2(long a, long e = 0L, long @as = 0L, ExtentKind by = 0, uint @do = 0u)
	{
		this.offset = a;
		this.length = e;
		this.targetOffset = @as;
		this.kind = by;
		this.flags = @do;
	}

	static unsafe DiskExtent2()
	{
		int num = sizeof(DiskExtent2);
		DiskExtent2.structSize = num;
	}

	public int CompareTo(DiskExtent2 a)
	{
		return this.jth().CompareTo(a.jth());
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.tds(114902617));
		stringBuilder.Append(ResourceStrings.tds(114895292));
		if (this.jth(stringBuilder))
		{
			stringBuilder.Append(' ');
		}
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	public static bool operator !=(DiskExtent2 a, DiskExtent2 e)
	{
		return !(a == e);
	}

	public static bool operator ==(DiskExtent2 a, DiskExtent2 e)
	{
		return a.Equals(e);
	}

	public override int GetHashCode()
	{
		return (((EqualityComparer<long>.Default.GetHashCode(this.offset) * -1521134295 + EqualityComparer<long>.Default.GetHashCode(this.length)) * -1521134295 + EqualityComparer<long>.Default.GetHashCode(this.targetOffset)) * -1521134295 + EqualityComparer<ExtentKind>.Default.GetHashCode(this.kind)) * -1521134295 + EqualityComparer<uint>.Default.GetHashCode(this.flags);
	}

	public override bool Equals(object a)
	{
		if (!(a is DiskExtent2))
		{
			return false;
		}
		return this.Equals((DiskExtent2)a);
	}

	public bool Equals(DiskExtent2 a)
	{
		if (!EqualityComparer<long>.Default.Equals(this.offset, a.offset) || !EqualityComparer<long>.Default.Equals(this.length, a.length) || !EqualityComparer<long>.Default.Equals(this.targetOffset, a.targetOffset) || !EqualityComparer<ExtentKind>.Default.Equals(this.kind, a.kind))
		{
			return false;
		}
		return EqualityComparer<uint>.Default.Equals(this.flags, a.flags);
	}
}
