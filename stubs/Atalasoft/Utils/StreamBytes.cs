// Part of the stand-in for the Atalasoft imaging SDK: stream helpers shared by its PDF classes.
using System.IO;

namespace Atalasoft.Utils
{
	internal static class StreamBytes
	{
		/// <summary>The whole stream, from its start; the position is restored and the stream left open.</summary>
		internal static byte[] ReadAll(Stream Stream)
		{
			long pos = Stream.Position;
			Stream.Position = 0;
			MemoryStream ms = new MemoryStream();
			Stream.CopyTo(ms);
			Stream.Position = pos;
			return ms.ToArray();
		}
	}
}
