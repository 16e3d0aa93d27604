// Part of the stand-in for the Atalasoft imaging SDK: PDF decoder and encoder. Page counts and
// sizes come from PdfPig; page rendering is a renderer's stand-in (a white page of the page's size
// at Resolution). The encoder builds one PDF page per image with PdfPig's builder.
using System.IO;
using Atalasoft.Utils;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace Atalasoft.Imaging.Codec.Pdf
{
	public class PdfDecoder : ImageDecoder
	{
		/// <summary>Dots per inch that pages are decoded at.</summary>
		public int Resolution { get; set; } = 96;

		public override bool IsValidFormat(Stream Stream)
		{
			long pos = Stream.Position;
			byte[] head = new byte[1024];
			int n = Stream.Read(head, 0, head.Length);
			Stream.Position = pos;
			return System.Text.Encoding.ASCII.GetString(head, 0, n).Contains("%PDF-");
		}

		public override ImageInfo GetImageInfo(Stream Stream)
		{
			using (PigDocument doc = PigDocument.Open(StreamBytes.ReadAll(Stream)))
				return new ImageInfo { FrameCount = doc.NumberOfPages };
		}

		public override AtalaImage Read(Stream Stream, int FrameIndex, ProgressEventHandler Progress)
		{
			using (PigDocument doc = PigDocument.Open(StreamBytes.ReadAll(Stream)))
			{
				var page = doc.GetPage(FrameIndex + 1);
				System.Drawing.Size size = PixelSize(page.Width, page.Height);
				AtalaImage img = new AtalaImage(size.Width, size.Height, PixelFormat.Pixel24bppBgr);
				img.Resolution = new Dpi(Resolution, Resolution);
				return img;
			}
		}

		private System.Drawing.Size PixelSize(double WidthPt, double HeightPt)
		{
			return new System.Drawing.Size((int)System.Math.Round(WidthPt * Resolution / 72), (int)System.Math.Round(HeightPt * Resolution / 72));
		}
	}

	public class PdfEncoder : ImageEncoder
	{
		/// <summary>One page, sized from the image's pixels and resolution; the image is embedded as PNG.</summary>
		public override void Save(Stream Stream, AtalaImage Image, ProgressEventHandler Progress)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			double w = Image.Width * 72.0 / Image.Resolution.X, h = Image.Height * 72.0 / Image.Resolution.Y;
			using (MemoryStream png = new MemoryStream())
			{
				new PngEncoder().Save(png, Image, null);
				builder.AddPage(w, h).AddPng(png.ToArray(), new PdfRectangle(0, 0, w, h));
			}
			byte[] bytes = builder.Build();
			Stream.Write(bytes, 0, bytes.Length);
		}
	}
}
