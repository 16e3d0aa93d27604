// Part of the stand-in for the Atalasoft imaging SDK: an image held as a 32bpp System.Drawing bitmap,
// with the pixel format it stands for (1bpp, grey, colour) kept beside it for the encoders.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging
{
	/// <summary>
	/// This stub has only four formats. Atalasoft's PixelFormat has more, such as 8bpp indexed and
	/// 16bpp grey. Atalasoft images also keep their pixels in their own format, while here the
	/// value is only a label on a 32bpp bitmap.
	/// </summary>
	public enum PixelFormat { Pixel1bppIndexed, Pixel8bppGrayscale, Pixel24bppBgr, Pixel32bppBgra }

	/// <summary>Dots per inch.</summary>
	public class Dpi
	{
		public Dpi(double X, double Y) { this.X = X; this.Y = Y; }
		public double X { get; set; }
		public double Y { get; set; }
	}

	public class AtalaImage : IDisposable
	{
		private Bitmap _bmp;

		public AtalaImage(string FileName) : this(FileName, 0) { }

		public AtalaImage(string FileName, int Frame)
		{
			using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				ImageDecoder decoder = RegisteredDecoders.GetDecoder(fs);
				if (decoder == null)
					throw new Exception("No decoder for " + FileName);
				Take(decoder.Read(fs, Frame, null));
			}
		}

		/// <summary>A white image.</summary>
		public AtalaImage(int Width, int Height, PixelFormat Format)
		{
			_bmp = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(_bmp))
				g.Clear(Color.White);
			PixelFormat = Format;
			Resolution = new Dpi(96, 96);
		}

		private AtalaImage() { }

		private void Take(AtalaImage Image)
		{
			_bmp = Image._bmp;
			PixelFormat = Image.PixelFormat;
			Resolution = Image.Resolution;
		}

		public static AtalaImage FromBitmap(System.Drawing.Image Image)
		{
			AtalaImage img = new AtalaImage();
			img._bmp = new Bitmap(Image.Width, Image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(img._bmp))
				g.DrawImage(Image, 0, 0, Image.Width, Image.Height);
			switch (Image.PixelFormat)
			{
				case System.Drawing.Imaging.PixelFormat.Format1bppIndexed: img.PixelFormat = PixelFormat.Pixel1bppIndexed; break;
				case System.Drawing.Imaging.PixelFormat.Format32bppArgb: img.PixelFormat = PixelFormat.Pixel32bppBgra; break;
				default: img.PixelFormat = PixelFormat.Pixel24bppBgr; break;
			}
			img.Resolution = new Dpi(Image.HorizontalResolution > 0 ? Image.HorizontalResolution : 96, Image.VerticalResolution > 0 ? Image.VerticalResolution : 96);
			return img;
		}

		/// <summary>A copy, carrying the image's resolution.</summary>
		public Bitmap ToBitmap()
		{
			Bitmap b = new Bitmap(_bmp);
			b.SetResolution((float)Resolution.X, (float)Resolution.Y);
			return b;
		}

		public int Width => _bmp.Width;
		public int Height => _bmp.Height;
		public PixelFormat PixelFormat { get; private set; }
		public Dpi Resolution { get; set; }

		public void Save(string FileName, ImageEncoder Encoder, ProgressEventHandler Progress)
		{
			using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite))
				Encoder.Save(fs, this, Progress);
		}

		public void Dispose()
		{
			_bmp.Dispose();
		}

		// Pixels as 0xAARRGGBB, row by row, for the codecs and image commands of this stand-in.
		internal int[] GetPixels()
		{
			int[] px = new int[Width * Height];
			BitmapData bd = _bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			for (int y = 0; y < Height; y++)
				Marshal.Copy(bd.Scan0 + y * bd.Stride, px, y * Width, Width);
			_bmp.UnlockBits(bd);
			return px;
		}

		internal static AtalaImage FromPixels(int Width, int Height, int[] Pixels, PixelFormat Format, Dpi Resolution)
		{
			AtalaImage img = new AtalaImage(Width, Height, Format);
			BitmapData bd = img._bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			for (int y = 0; y < Height; y++)
				Marshal.Copy(Pixels, y * Width, bd.Scan0 + y * bd.Stride, Width);
			img._bmp.UnlockBits(bd);
			img.Resolution = new Dpi(Resolution.X, Resolution.Y);
			return img;
		}

		// The bitmap itself, for encoders that hand it to System.Drawing.
		internal Bitmap Bitmap => _bmp;

		// Grey level (0-255) of a 0xAARRGGBB pixel.
		internal static int Grey(int Argb)
		{
			return (((Argb >> 16) & 0xFF) * 299 + ((Argb >> 8) & 0xFF) * 587 + (Argb & 0xFF) * 114) / 1000;
		}
	}

	public class ImageInfo
	{
		public int FrameCount { get; set; }
	}

	public class AtalaFileStream : FileStream
	{
		public AtalaFileStream(string Path, FileMode Mode, FileAccess Access, FileShare Share) : base(Path, Mode, Access, Share) { }
	}

	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	public class ProgressEventArgs : EventArgs { }
}
