using System;
using System.Globalization;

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

		/// <summary>
		/// The device's current UNIX time in seconds.
		/// </summary>
		public static long GetCurrentUnixTime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>
		/// The local time of a UNIX time (seconds).
		/// </summary>
		public static DateTime GetLocalDateTime(long unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
		}

		/// <summary>
		/// Whether the server's time now (the device's corrected by the difference the server
		/// reported) lies from start up to end, both UNIX times.
		/// </summary>
		public static bool IsServerTimeWithinPeriod(long start, long end)
		{
			long now = GetCurrentUnixTime();
			if (BelletraComponents.Instance != null)
			{
				now += BelletraComponents.Instance.TimeDifference;
			}
			return start <= now && now <= end;
		}

		/// <summary>
		/// Whether now lies from start up to end, all UNIX times.
		/// </summary>
		public static bool IsWithinPeriod(long now, long start, long end)
		{
			return start <= now && now <= end;
		}

		/// <summary>
		/// The local date of a UNIX time (seconds), as "yyyy/MM/dd".
		/// </summary>
		public static string GetDayStringFromUNIXTime(long unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The local time of day of a UNIX time (seconds), as "HH:mm:ss".
		/// </summary>
		public static string GetTimeStringFromUNIXTime(long unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}
}
