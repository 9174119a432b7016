/*
 * Asks an NTP server over UDP for the current UTC time and falls back to the local clock on any
 * exception. NetworkTime sends a 48-byte request, reads the transmit timestamp from the reply and
 * turns it into a DateTime, using SwapEndianness to reverse the big-endian words read by
 * BitConverter.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;

public static class NTPTime
{
	/// <summary>
	/// Returns UTC from the server, or DateTime.UtcNow if anything throws.
	/// </summary>
	public static DateTime NetworkTime()
	{
		try
		{
			const string ntpServer = "time.windows.com";
			var ntpData = new byte[48];
			ntpData[0] = 0x1B;

			var addresses = Dns.GetHostEntry(ntpServer).AddressList;

			var ipEndPoint = new IPEndPoint(addresses[0], 123);
			var socket = new Socket(AddressFamily.InterNetwork,
				SocketType.Dgram, ProtocolType.Udp);

			try
			{
				socket.Connect(ipEndPoint);

				// With a 3000 ms receive timeout an unanswered request throws, and the outer catch
				// returns local time instead.
				socket.ReceiveTimeout = 3000;
				socket.Send(ntpData);
				socket.Receive(ntpData);
			}
			finally
			{
				socket.Close();
			}

			// Bytes 40 to 47 hold the transmit timestamp: whole seconds since 1900, then a
			// fraction in units of 2^-32 s.
			ulong intPart = BitConverter.ToUInt32(ntpData, 40);
			ulong fractPart = BitConverter.ToUInt32(ntpData, 44);

			intPart = SwapEndianness(intPart);
			fractPart = SwapEndianness(fractPart);

			// The fraction is scaled to milliseconds as times 1000 over 2^32; e.g. a fraction of
			// 0x80000000 adds 500 ms.
			var milliseconds = intPart * 1000 + (fractPart * 1000) / 0x100000000L;

			var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);

			return networkDateTime;
		}
		catch(System.Exception e)
        {
            Debug.Log("Something went wrong... " + e);
            return DateTime.UtcNow;
        }
	}

	static uint SwapEndianness(ulong x)
	{
		return (uint) (((x & 0x000000ff) << 24) +
		               ((x & 0x0000ff00) << 8) +
		               ((x & 0x00ff0000) >> 8) +
		               ((x & 0xff000000) >> 24));
	}
}
