/*
 * Builds small multi-page PDF and TIFF files in fresh temp folders and reads their pages back, so
 * tests can check page order after an edit. PdfPig writes and reads the PDF text, and LibTiff
 * writes and reads the TIFF page widths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Simple.Tests
{
	/// <summary>
	/// Makes small PDF and TIFF files whose pages can be told apart (PDF by text, TIFF by width) and reads them back.
	/// </summary>
	internal static class TestFiles
	{
		public static string NewFolder()
		{
			// The GUID in "N" format gives each call its own folder, so tests never share files.
			string folder = Path.Combine(Path.GetTempPath(), "SimpleTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static string MakePdf(string FilePath, params string[] PageTexts)
		{
			var builder = new PdfDocumentBuilder();
			var font = builder.AddStandard14Font(Standard14Font.Helvetica);
			foreach (string text in PageTexts)
				builder.AddPage(PageSize.A4).AddText(text, 12, new PdfPoint(50, 700), font);
			File.WriteAllBytes(FilePath, builder.Build());
			return FilePath;
		}

		// 1bpp white pages, 20 rows high, PageWidths[i] pixels wide
		public static string MakeTiff(string FilePath, params int[] PageWidths)
		{
			using (Tiff tif = Tiff.Open(FilePath, "w"))
			{
				foreach (int width in PageWidths)
				{
					tif.SetField(TiffTag.IMAGEWIDTH, width);
					tif.SetField(TiffTag.IMAGELENGTH, 20);
					tif.SetField(TiffTag.BITSPERSAMPLE, 1);
					tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
					tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
					tif.SetField(TiffTag.COMPRESSION, Compression.NONE);
					tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
					tif.SetField(TiffTag.ROWSPERSTRIP, 20);
					tif.SetField(TiffTag.XRESOLUTION, 200.0);
					tif.SetField(TiffTag.YRESOLUTION, 200.0);
					tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
					tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
					// Rows are packed one bit per pixel, rounded up to whole bytes, so 30 pixels
					// take 4 bytes; zero bytes are white under MINISWHITE.
					byte[] row = new byte[(width + 7) / 8];
					for (int y = 0; y < 20; y++)
						tif.WriteScanline(row, y);
					// Ends this page's directory so the next width starts a new page.
					tif.WriteDirectory();
				}
			}
			return FilePath;
		}

		public static string[] PdfPageTexts(string FilePath)
		{
			using (var doc = PdfDocument.Open(FilePath))
				return doc.GetPages().Select(p => p.Text).ToArray();
		}

		public static int[] TiffPageWidths(string FilePath)
		{
			var widths = new List<int>();
			using (Tiff tif = Tiff.Open(FilePath, "r"))
			{
				// The first directory is read before ReadDirectory moves on, so page widths come
				// out in file order.
				do
					widths.Add(tif.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
				while (tif.ReadDirectory());
			}
			return widths.ToArray();
		}
	}
}
