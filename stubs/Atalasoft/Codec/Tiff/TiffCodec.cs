// Part of the stand-in for the Atalasoft imaging SDK: TIFF decoder and multi-page encoder,
// handing on to BitMiracle.LibTiff.NET.
using System;
using System.Collections.Generic;
using System.IO;
using BitMiracle.LibTiff.Classic;

namespace Atalasoft.Imaging.Codec.Tiff
{
	/// <summary>
	/// This stub offers only these five compressions. The Atalasoft enum has more, such as Group 3
	/// fax and PackBits, and none of those can be chosen here.
	/// </summary>
	public enum TiffCompression { Default, NoCompression, Group4FaxEncoding, Lzw, JpegCompression }

	// Lets LibTiff use a caller's stream without closing it.
	internal class KeepOpenStream : TiffStream
	{
		public override void Close(object clientData) { ((Stream)clientData).Flush(); }

		// A TIFF is read from the start of its stream.
		internal static BitMiracle.LibTiff.Classic.Tiff Open(Stream Stream, string Mode)
		{
			if (Mode == "r")
				Stream.Position = 0;
			return BitMiracle.LibTiff.Classic.Tiff.ClientOpen("stream", Mode, Stream, new KeepOpenStream());
		}
	}

	public class TiffDecoder : ImageDecoder
	{
		public override bool IsValidFormat(Stream Stream) => StartsWith(Stream, 0x49, 0x49, 0x2A, 0x00) || StartsWith(Stream, 0x4D, 0x4D, 0x00, 0x2A);

		public override ImageInfo GetImageInfo(Stream Stream)
		{
			using (var tif = KeepOpenStream.Open(Stream, "r"))
				return new ImageInfo { FrameCount = tif.NumberOfDirectories() };
		}

		public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress)
		{
			using (var tif = KeepOpenStream.Open(Stream, "r"))
			{
				if (!tif.SetDirectory((short)FrameIndex))
					throw new ArgumentOutOfRangeException("FrameIndex");
				int w = tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), h = tif.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
				int[] raster = new int[w * h];
				if (!tif.ReadRGBAImageOriented(w, h, raster, Orientation.TOPLEFT))
					throw new Exception("Cannot read TIFF page " + FrameIndex);
				// LibTiff gives 0xAABBGGRR; the image wants 0xAARRGGBB.
				for (int i = 0; i < raster.Length; i++)
				{
					int p = raster[i];
					raster[i] = (int)(p & 0xFF00FF00) | ((p & 0xFF) << 16) | ((p >> 16) & 0xFF);
				}
				FieldValue[] bps = tif.GetField(TiffTag.BITSPERSAMPLE), spp = tif.GetField(TiffTag.SAMPLESPERPIXEL);
				int bits = (bps == null ? 1 : bps[0].ToInt()) * (spp == null ? 1 : spp[0].ToInt());
				PixelFormat pf = bits == 1 ? PixelFormat.Pixel1bppIndexed : bits == 8 && tif.GetField(TiffTag.PHOTOMETRIC)[0].ToInt() < 2 ? PixelFormat.Pixel8bppGrayscale
					: bits == 32 ? PixelFormat.Pixel32bppBgra : PixelFormat.Pixel24bppBgr;
				return AtalaImage.FromPixels(w, h, raster, pf, ReadDpi(tif));
			}
		}

		private static Dpi ReadDpi(BitMiracle.LibTiff.Classic.Tiff tif)
		{
			FieldValue[] x = tif.GetField(TiffTag.XRESOLUTION), y = tif.GetField(TiffTag.YRESOLUTION), unit = tif.GetField(TiffTag.RESOLUTIONUNIT);
			if (x == null || y == null)
				return new Dpi(96, 96);
			double f = unit != null && (ResUnit)unit[0].ToInt() == ResUnit.CENTIMETER ? 2.54 : 1;
			return new Dpi(Math.Round(x[0].ToDouble() * f, 2), Math.Round(y[0].ToDouble() * f, 2));
		}

		// The compression of a page of the TIFF in Stream.
		internal static TiffCompression PageCompression(Stream Stream, int FrameIndex)
		{
			using (var tif = KeepOpenStream.Open(Stream, "r"))
			{
				tif.SetDirectory((short)FrameIndex);
				switch ((BitMiracle.LibTiff.Classic.Compression)tif.GetField(TiffTag.COMPRESSION)[0].ToInt())
				{
					case BitMiracle.LibTiff.Classic.Compression.NONE: return TiffCompression.NoCompression;
					case BitMiracle.LibTiff.Classic.Compression.CCITTFAX4: return TiffCompression.Group4FaxEncoding;
					case BitMiracle.LibTiff.Classic.Compression.LZW: return TiffCompression.Lzw;
					case BitMiracle.LibTiff.Classic.Compression.JPEG: case BitMiracle.LibTiff.Classic.Compression.OJPEG: return TiffCompression.JpegCompression;
					default: return TiffCompression.Default;
				}
			}
		}
	}

	public class TiffEncoder : ImageEncoder
	{
		public TiffEncoder(TiffCompression Compression) { this.Compression = Compression; }
		public TiffCompression Compression { get; set; }

		/// <summary>A one-page TIFF, written as a TiffDocument of that page.</summary>
		public override void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress)
		{
			TiffDocument doc = new TiffDocument();
			doc.Pages.Add(new TiffPage(Image, Compression));
			doc.Save(Stream);
		}

		// Default compression is Group4 for 1bpp images and LZW for the rest. Group4 writes the page
		// as 1bpp; JPEG writes 1bpp and grey pages as 8-bit grey.
		internal static void Write(Stream Stream, IList<KeyValuePair<AtalaImage, TiffCompression>> Pages, int JpegQuality)
		{
			using (var tif = KeepOpenStream.Open(Stream, "w"))
			{
				for (int n = 0; n < Pages.Count; n++)
				{
					AtalaImage img = Pages[n].Key;
					TiffCompression comp = Pages[n].Value;
					if (comp == TiffCompression.Default)
						comp = img.PixelFormat == PixelFormat.Pixel1bppIndexed ? TiffCompression.Group4FaxEncoding : TiffCompression.Lzw;
					int samples = comp == TiffCompression.Group4FaxEncoding || img.PixelFormat == PixelFormat.Pixel1bppIndexed || img.PixelFormat == PixelFormat.Pixel8bppGrayscale ? 1 : 3;
					int bits = comp == TiffCompression.Group4FaxEncoding || (img.PixelFormat == PixelFormat.Pixel1bppIndexed && comp != TiffCompression.JpegCompression) ? 1 : 8;
					tif.SetField(TiffTag.IMAGEWIDTH, img.Width);
					tif.SetField(TiffTag.IMAGELENGTH, img.Height);
					tif.SetField(TiffTag.SAMPLESPERPIXEL, samples);
					tif.SetField(TiffTag.BITSPERSAMPLE, bits);
					tif.SetField(TiffTag.PHOTOMETRIC, samples == 3 ? Photometric.RGB : Photometric.MINISBLACK);
					tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
					tif.SetField(TiffTag.ROWSPERSTRIP, img.Height);
					tif.SetField(TiffTag.XRESOLUTION, img.Resolution.X);
					tif.SetField(TiffTag.YRESOLUTION, img.Resolution.Y);
					tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
					tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
					tif.SetField(TiffTag.PAGENUMBER, n, Pages.Count);
					switch (comp)
					{
						case TiffCompression.Group4FaxEncoding: tif.SetField(TiffTag.COMPRESSION, BitMiracle.LibTiff.Classic.Compression.CCITTFAX4); break;
						case TiffCompression.Lzw: tif.SetField(TiffTag.COMPRESSION, BitMiracle.LibTiff.Classic.Compression.LZW); break;
						case TiffCompression.JpegCompression:
							tif.SetField(TiffTag.COMPRESSION, BitMiracle.LibTiff.Classic.Compression.JPEG);
							tif.SetField(TiffTag.JPEGQUALITY, JpegQuality);
							break;
						default: tif.SetField(TiffTag.COMPRESSION, BitMiracle.LibTiff.Classic.Compression.NONE); break;
					}
					int[] px = img.GetPixels();
					byte[] row = new byte[bits == 1 ? (img.Width + 7) / 8 : img.Width * samples];
					for (int y = 0; y < img.Height; y++)
					{
						Array.Clear(row, 0, row.Length);
						for (int x = 0; x < img.Width; x++)
						{
							int p = px[y * img.Width + x];
							if (bits == 1)
							{
								if (AtalaImage.Grey(p) >= 128)
									row[x >> 3] |= (byte)(0x80 >> (x & 7));
							}
							else if (samples == 1)
								row[x] = (byte)AtalaImage.Grey(p);
							else
							{
								row[x * 3] = (byte)(p >> 16);
								row[x * 3 + 1] = (byte)(p >> 8);
								row[x * 3 + 2] = (byte)p;
							}
						}
						tif.WriteScanline(row, y);
					}
					tif.WriteDirectory();
				}
			}
		}
	}
}
