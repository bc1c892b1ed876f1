/*
 * Declares P/Invoke bindings to the native zmcode.dll barcode functions, together with C# structs
 * laid out in sequence to mirror its symbol structure. Every function takes the symbol as an
 * IntPtr handle from ZBarcode_Create, so the structs matter only when that memory is copied into
 * or out of managed form. For that copy to work, their field order, types and fixed array sizes
 * must match the native layout exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace LannoVel
{
	public class zmcodeClass
	{
		/// <summary>
		/// Holds one encoded row, stored inline as 144 bytes.
		/// </summary>
		public struct encoded_data_column
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=144)]
			public byte[] data;
		}

		public struct zint_structapp
		{
			public int index;

			public int count;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
			public char[] id;
		}

		/// <summary>
		/// If any field's type or position is wrong, every field after it is shifted, including the
		/// trailing pointers.
		/// </summary>
		public struct zint_symbol
		{
			public int symbology;

			public float height;

			public float scale;

			public int whitespace_width;

			public int whitespace_height;

			public int border_width;

			public int output_options;

			/// <summary>
			/// Each ByValArray field is a fixed inline buffer of the stated element count, so a
			/// longer string cannot fit.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
			public char[] fgcolour;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=10)]
			public char[] bgcolour;

			public IntPtr fgcolor;

			public IntPtr bgcolor;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=256)]
			public char[] outfile;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=128)]
			public char[] primary;

			public int option_1;

			public int option_2;

			public int option_3;

			public int show_hrt;

			public int fontsize;

			public int input_mode;

			public int eci;

			public float dot_size;

			public float guard_descent;

			public zint_structapp structapp;

			public int warn_level;

			public int debug;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=128)]
			public byte[] text;

			public int rows;

			public int width;

			/// <summary>
			/// The 200 rows of 144 bytes embed 28,800 bytes inline, followed by 200 floats of row
			/// heights.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=200)]
			public encoded_data_column[] encoded_data;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=200)]
			public float[] row_height;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
			public char[] errtxt;

			/// <summary>
			/// These are raw native addresses, so the managed struct holds no copy of the data they
			/// point to.
			/// </summary>
			public IntPtr bitmap;

			public int bitmap_width;

			public int bitmap_height;

			public IntPtr alphamap;

			public uint bitmap_byte_length;

			public IntPtr vector;
		}

		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Version")]
		public static extern int ZBarcode_Version();

		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Create")]
		public static extern IntPtr ZBarcode_Create();

		/// <summary>
		/// length is the number of bytes of source to encode, so passing source.Length encodes the
		/// whole array.
		/// </summary>
		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Encode")]
		public static extern int ZBarcode_Encode(IntPtr symbol, byte[] source, int length);

		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Print")]
		public static extern int ZBarcode_Print(IntPtr symbol, int rotate_angle);

		/// <summary>
		/// Takes the same handle that ZBarcode_Create returned.
		/// </summary>
		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Delete")]
		public static extern void ZBarcode_Delete(IntPtr symbol);

		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Buffer")]
		public static extern int ZBarcode_Buffer(IntPtr symbol, int rotate_angle);

		[DllImport("zmcode.dll", EntryPoint = "ZBarcode_Encode_and_Buffer")]
		public static extern int ZBarcode_Encode_and_Buffer(IntPtr symbol, byte[] source, int length, int rotate_angle);
	}
}
