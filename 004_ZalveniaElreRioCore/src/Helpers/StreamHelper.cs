/*
 * Reads a whole stream into a byte array of exactly the bytes read. A seekable stream is read from
 * position zero and restored to its former position afterwards, even if reading throws.
 */
using System;
using System.IO;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class StreamHelper
	{
		#region Public Methods and Operators

		public static byte[] ReadToEnd(Stream stream)
		{
			var originalPosition = 0L;

			if (stream.CanSeek)
			{
				originalPosition = stream.Position;
				stream.Position = 0;
			}

			try
			{
				var readBuffer = new byte[4096];

				var totalBytesRead = 0;
				int bytesRead;

				while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
				{
					totalBytesRead += bytesRead;

					// A full buffer is probed with one extra byte; only if data remains does the
					// buffer double. For example, a 5000-byte stream fills 4096 bytes, the probe
					// moves to an 8192-byte buffer holding 4097 bytes, the loop reads the last
					// 903, and the result is trimmed to 5000.
					if (totalBytesRead == readBuffer.Length)
					{
						var nextByte = stream.ReadByte();
						if (nextByte != -1)
						{
							var temp = new byte[readBuffer.Length * 2];
							Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
							Buffer.SetByte(temp, totalBytesRead, (byte) nextByte);
							readBuffer = temp;
                            totalBytesRead++;
						}
					}
				}

				var buffer = readBuffer;
				// When exactly 4096 bytes were read, the probe returns -1, the next Read asks for
				// zero bytes, and the buffer is returned without a copy.
				if (readBuffer.Length != totalBytesRead)
				{
					buffer = new byte[totalBytesRead];
					Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
				}
				return buffer;
			}
			finally
			{
				if (stream.CanSeek)
				{
					stream.Position = originalPosition;
				}
			}
		}

		#endregion
	}
}
