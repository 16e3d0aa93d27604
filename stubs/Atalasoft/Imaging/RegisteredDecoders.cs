// Part of the stand-in for the Atalasoft imaging SDK: the process-wide list of image decoders.
using System.Collections.Generic;
using System.IO;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Atalasoft.Imaging.Codec.Tiff;

namespace Atalasoft.Imaging
{
	public class DecoderCollection : List<ImageDecoder> { }

	public static class RegisteredDecoders
	{
		public static DecoderCollection Decoders { get; } = new DecoderCollection
		{
			new TiffDecoder(), new PdfDecoder(), new JpegDecoder(), new PngDecoder(), new GifDecoder(), new BmpDecoder()
		};

		/// <summary>The most recently added decoder that knows the stream's format, or null.</summary>
		public static ImageDecoder GetDecoder(Stream Stream)
		{
			for (int i = Decoders.Count - 1; i >= 0; i--)
				if (Decoders[i].IsValidFormat(Stream))
					return Decoders[i];
			return null;
		}
	}
}
