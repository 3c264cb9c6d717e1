using System;
using System.Runtime.InteropServices;


namespace Utilities
{
	/// <summary>
	/// Marshals [StructLayout] classes to and from their byte layout.
	/// </summary>
	public static class StructureConvertor
	{
		public static T ToStructure<T> (this byte[] buf, int startIndex = 0)
		{
			GCHandle handle = GCHandle.Alloc (buf, GCHandleType.Pinned);
			try {
				return (T)Marshal.PtrToStructure (handle.AddrOfPinnedObject () + startIndex, typeof (T));
			} finally {
				handle.Free ();
			}
		}

		/// <summary>
		/// Writes the layout of structure into buf at startIndex and returns its size. Bytes that
		/// the layout leaves unset (padding of short arrays and strings, null arrays) are zero.
		/// </summary>
		public static int ToBytes (object structure, byte[] buf, int startIndex)
		{
			byte[] bytes = ToBytes (structure);
			Array.Copy (bytes, 0, buf, startIndex, bytes.Length);
			return bytes.Length;
		}

		public static byte[] ToBytes (object structure)
		{
			byte[] buf = new byte[Marshal.SizeOf (structure)];
			GCHandle handle = GCHandle.Alloc (buf, GCHandleType.Pinned);
			try {
				Marshal.StructureToPtr (structure, handle.AddrOfPinnedObject (), false);
			} finally {
				handle.Free ();
			}
			return buf;
		}
	}
}
