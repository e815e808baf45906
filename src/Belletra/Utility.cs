using System;

namespace Belletra
{
	/// <summary>
	/// Byte readers for the packed tables and time helpers.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Reads a little-endian 32-bit value at offset and moves offset past it.
		/// </summary>
		public static int GetValueInt32(byte[] bytes, ref int offset)
		{
			int value = BitConverter.ToInt32(bytes, offset);
			offset += 4;
			return value;
		}

		/// <summary>
		/// Reads one unsigned byte at offset and moves offset past it.
		/// </summary>
		public static byte GetValueByte(byte[] bytes, ref int offset)
		{
			return bytes[offset++];
		}

		/// <summary>
		/// The device's local time.
		/// </summary>
		public static DateTime GetCurrentTime()
		{
			return DateTime.Now;
		}
	}
}
