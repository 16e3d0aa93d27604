// Part of the stand-in for the Atalasoft imaging SDK: decoder and encoder bases, and the
// JPEG, PNG, GIF and BMP codecs, which hand on to System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Atalasoft.Imaging.Codec
{
	public abstract class ImageDecoder
	{
		/// <summary>Leaves the stream where it was.</summary>
		public abstract bool IsValidFormat(Stream Stream);
		public abstract ImageInfo GetImageInfo(Stream Stream);
		public abstract AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress);

		// True when the stream starts with Signature; the position is restored.
		internal static bool StartsWith(Stream Stream, params byte[] Signature)
		{
			long pos = Stream.Position;
			byte[] head = new byte[Signature.Length];
			int n = Stream.Read(head, 0, head.Length);
			Stream.Position = pos;
			return n == head.Length && head.SequenceEqual(Signature);
		}

		// The rest of the stream from its position, in memory.
		internal static MemoryStream Rest(Stream Stream)
		{
			MemoryStream ms = new MemoryStream();
			Stream.CopyTo(ms);
			ms.Position = 0;
			return ms;
		}

		// Reading the image checks it; these formats hold one frame.
		internal static ImageInfo GdiInfo(Stream Stream)
		{
			// FrameCount is always 1 in this stub, and any FrameIndex but 0 throws in GdiRead,
			// unlike the Atalasoft GifDecoder, which reports and reads each frame of a multi-frame
			// GIF.
			using (MemoryStream ms = Rest(Stream))
			using (Image.FromStream(ms))
				return new ImageInfo { FrameCount = 1 };
		}

		internal static AtalaImage GdiRead(Stream Stream, int FrameIndex)
		{
			using (MemoryStream ms = Rest(Stream))
			using (Image img = Image.FromStream(ms))
			{
				if (FrameIndex != 0)
					throw new ArgumentOutOfRangeException("FrameIndex");
				return AtalaImage.FromBitmap(img);
			}
		}
	}

	public class JpegDecoder : ImageDecoder
	{
		public override bool IsValidFormat(Stream Stream) => StartsWith(Stream, 0xFF, 0xD8, 0xFF);
		public override ImageInfo GetImageInfo(Stream Stream) => GdiInfo(Stream);
		public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress) => GdiRead(Stream, FrameIndex);
	}

	public class PngDecoder : ImageDecoder
	{
		public override bool IsValidFormat(Stream Stream) => StartsWith(Stream, 0x89, 0x50, 0x4E, 0x47);
		public override ImageInfo GetImageInfo(Stream Stream) => GdiInfo(Stream);
		public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress) => GdiRead(Stream, FrameIndex);
	}

	public class GifDecoder : ImageDecoder
	{
		public override bool IsValidFormat(Stream Stream) => StartsWith(Stream, 0x47, 0x49, 0x46, 0x38);
		public override ImageInfo GetImageInfo(Stream Stream) => GdiInfo(Stream);
		public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress) => GdiRead(Stream, FrameIndex);
	}

	public class BmpDecoder : ImageDecoder
	{
		public override bool IsValidFormat(Stream Stream) => StartsWith(Stream, 0x42, 0x4D);
		public override ImageInfo GetImageInfo(Stream Stream) => GdiInfo(Stream);
		public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress) => GdiRead(Stream, FrameIndex);
	}

	public abstract class ImageEncoder
	{
		public abstract void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress);

		// Saves through System.Drawing as 24bpp (or 32bpp for PNG with alpha), keeping the resolution.
		internal static void GdiSave(Stream Stream, AtalaImage Image, ImageFormat Format, EncoderParameters Parameters = null)
		{
			// Every image is saved as 24bpp here, or as 32bpp ARGB for a PNG that has alpha,
			// unlike the Atalasoft encoders, which keep lower bit depths such as 1bpp and 8bpp.
			System.Drawing.Imaging.PixelFormat pf = Image.PixelFormat == PixelFormat.Pixel32bppBgra && Format.Equals(ImageFormat.Png)
				? System.Drawing.Imaging.PixelFormat.Format32bppArgb : System.Drawing.Imaging.PixelFormat.Format24bppRgb;
			using (Bitmap b = Image.Bitmap.Clone(new Rectangle(0, 0, Image.Width, Image.Height), pf))
			{
				b.SetResolution((float)Image.Resolution.X, (float)Image.Resolution.Y);
				if (Parameters == null)
					b.Save(Stream, Format);
				else
					b.Save(Stream, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == Format.Guid), Parameters);
			}
		}
	}

	public class JpegEncoder : ImageEncoder
	{
		public JpegEncoder(int Quality) { this.Quality = Quality; }
		public int Quality { get; set; }

		public override void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress)
		{
			EncoderParameters ep = new EncoderParameters(1);
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Quality);
			GdiSave(Stream, Image, ImageFormat.Jpeg, ep);
		}
	}

	public class PngEncoder : ImageEncoder
	{
		public override void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress) => GdiSave(Stream, Image, ImageFormat.Png);
	}

	public class BmpEncoder : ImageEncoder
	{
		public override void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress) => GdiSave(Stream, Image, ImageFormat.Bmp);
	}

	public class GifEncoder : ImageEncoder
	{
		public override void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress) => GdiSave(Stream, Image, ImageFormat.Gif);
	}
}
