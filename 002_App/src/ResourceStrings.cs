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

