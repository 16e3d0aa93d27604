/*
 * Each test drives a new FileClient through the iFileClient interface on files it builds in its
 * own folder, then reads the resulting pages back as numbers and compares them with the order it
 * expects. The same object, cast to FileBase, gives the StatusMessage, LastException and progress
 * counters that the tests check after failures and long jobs. xUnit makes a new class instance for
 * every test, so the folder and client fields are never shared between tests.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using Simple.FileEditor;
using Simple.FileEditor.Client;
using Xunit;

namespace Simple.Tests
{
	/// <summary>
	/// The page work as a scripting host runs it: a new FileClient called through iFileClient, on files made here.
	/// A page is told apart by a number: a PDF page's text or a TIFF page's width.
	/// </summary>
	public class FileClientTests
	{
		/// <summary>
		/// Set in a field initializer, so every test starts with an empty folder of its own.
		/// </summary>
		private readonly string folder = TestFiles.NewFolder();
		private readonly iFileClient fc = new FileClient();

		/// <summary>
		/// The same client object as fc, cast so the tests can read the status, error and progress
		/// members.
		/// </summary>
		private FileBase Base => (FileBase)fc;

		/// <summary>
		/// The extension chooses the kind of file: a .pdf gets one page per number with that number
		/// as its text, and anything else becomes a TIFF whose pages are that many pixels wide. For
		/// example, Make("a.pdf", 1, 2) gives a two-page PDF with the texts "1" and "2".
		/// </summary>
		private string Make(string Name, params int[] Pages)
		{
			string file = Path.Combine(folder, Name);
			return Name.EndsWith(".pdf") ? TestFiles.MakePdf(file, Pages.Select(p => p.ToString()).ToArray()) : TestFiles.MakeTiff(file, Pages);
		}

		/// <summary>
		/// Reads the numbers back the same way Make wrote them, so a result can be compared as an
		/// int array.
		/// </summary>
		private static int[] Pages(string File) =>
			File.EndsWith(".pdf") ? TestFiles.PdfPageTexts(File).Select(int.Parse).ToArray() : TestFiles.TiffPageWidths(File);

		/// <summary>
		/// A single-page image 30 pixels high whose width marks it, for checks that need a file
		/// that is not multi-page.
		/// </summary>
		private string Png(string Name, int Width)
		{
			string file = Path.Combine(folder, Name);
			using (var bmp = new Bitmap(Width, 30))
				bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			return file;
		}

		[Fact]
		public void GetPageCount_CountsPdfTiffAndSinglePageImages()
		{
			Assert.Equal(3, fc.GetPageCount(Make("a.tif", 40, 48, 56)));
			Assert.Equal(2, fc.GetPageCount(Make("a.pdf", 1, 2)));
			Assert.Equal(1, fc.GetPageCount(Png("a.png", 40)));
		}

		[Theory]
		[InlineData(".pdf")]
		[InlineData(".tif")]
		public void AppendFiles_AddsSourcePagesAtEnd(string Ext)
		{
			string dest = Make("dest" + Ext, 40, 48);
			// StatusMessage is passed as the assert's message, so a failed call shows the client's
			// own reason.
			Assert.True(fc.AppendFiles(Make("src" + Ext, 56, 64), dest), Base.StatusMessage);
			Assert.Equal(new[] { 40, 48, 56, 64 }, Pages(dest));
		}

		[Theory]
		[InlineData(".pdf", true)]
		[InlineData(".tif", false)]
		public void MergeFile_JoinsFilesInOrderAndRemovesSourcesWhenAsked(string Ext, bool RemoveSource)
		{
			string[] sources = { Make("a" + Ext, 40, 48), Make("b" + Ext, 56), Make("c" + Ext, 64) };
			string dest = Path.Combine(folder, "out" + Ext);
			Assert.True(fc.MergeFile(sources, dest, RemoveSource), Base.StatusMessage);
			Assert.Equal(new[] { 40, 48, 56, 64 }, Pages(dest));
			Assert.All(sources, s => Assert.Equal(!RemoveSource, File.Exists(s)));
		}

		[Theory]
		[InlineData(".pdf")]
		[InlineData(".tif")]
		public void SplitFile_MakesNumberedFilesOfFileSizePages(string Ext)
		{
			// Three source pages split into files of two pages give part-001 with pages 1 and 2
			// and part-002 with page 3. The separator goes between the base name and a three-digit
			// number.
			string[] made = fc.SplitFile(Make("src" + Ext, 40, 48, 56), Path.Combine(folder, "part" + Ext), "-", 3, 2);
			Assert.Equal(new[] { "part-001" + Ext, "part-002" + Ext }, made.Select(Path.GetFileName).ToArray());
			Assert.Equal(new[] { 40, 48 }, Pages(made[0]));
			Assert.Equal(new[] { 56 }, Pages(made[1]));
		}

		[Theory]
		[InlineData(".pdf")]
		[InlineData(".tif")]
		public void InsertPages_PutsSourceBeforeThePage(string Ext)
		{
			string dest = Make("dest" + Ext, 40, 48, 56);
			// Page numbers start at one: inserting at 2 puts 64 and 72 after the first page, so
			// 40, 48, 56 becomes 40, 64, 72, 48, 56.
			Assert.True(fc.InsertPages(Make("src" + Ext, 64, 72), dest, 2), Base.StatusMessage);
			Assert.Equal(new[] { 40, 64, 72, 48, 56 }, Pages(dest));
		}

		[Fact]
		public void ReplacePDFPage_PutsSourcePageInPlace()
		{
			string dest = Make("dest.pdf", 1, 2, 3);
			// The outcome 1, 2, 8 shows that source page 2 (text 8) takes the place of destination
			// page 3.
			Assert.True(fc.ReplacePDFPage(Make("src.pdf", 7, 8), dest, 2, 3), Base.StatusMessage);
			Assert.Equal(new[] { 1, 2, 8 }, Pages(dest));
		}

		[Fact]
		public void SaveOnePage_AsTiffPdfOrImage()
		{
			string tif = Make("src.tif", 40, 48, 56), outTif = Path.Combine(folder, "p.tif");
			// Page 2 is the 48-wide page, and the two 100s are read back as the resolution in the
			// XRESOLUTION tag.
			Assert.True(fc.SaveTiffPage(tif, outTif, 2, 100, 100), Base.StatusMessage);
			Assert.Equal(new[] { 48 }, Pages(outTif));
			using (Tiff t = Tiff.Open(outTif, "r"))
				Assert.Equal(100, t.GetField(TiffTag.XRESOLUTION)[0].ToFloat());

			string outPdf = Path.Combine(folder, "p.pdf");
			Assert.True(fc.SavePDFPage(Make("src.pdf", 1, 2, 3), outPdf, 3), Base.StatusMessage);
			Assert.Equal(new[] { 3 }, Pages(outPdf));

			string png = Path.Combine(folder, "p.png");
			// Page 3 of the TIFF is 56 wide, so the PNG's width shows which page was saved.
			Assert.True(fc.SaveImageAs(tif, png, 3), Base.StatusMessage);
			using (var img = Image.FromFile(png))
				Assert.Equal(56, img.Width);
		}

		// The pages the window exports (copy, cut and drag of pages) go through SavePagesAs.
		[Fact]
		public void SavePagesAs_SavesThosePagesInThatOrder()
		{
			string outPdf = Path.Combine(folder, "sel.pdf");
			// The result follows the order of the array, not the order of the pages, so page 3
			// comes first.
			Assert.True(Base.SavePagesAs(Make("src.pdf", 1, 2, 3), outPdf, new[] { 3, 1 }), Base.StatusMessage);
			Assert.Equal(new[] { 3, 1 }, Pages(outPdf));
		}

		[Fact]
		public void Convert_TiffToPdfAndPdfToTiff()
		{
			string pdf = Path.Combine(folder, "conv.pdf");
			Assert.True(fc.ConvertTiffFile(Make("conv.tif", 40, 80), pdf), Base.StatusMessage);
			double[] widths;
			using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
				widths = doc.GetPages().Select(p => p.Width).ToArray();
			Assert.Equal(2, widths.Length);
			// The PDF's page size depends on resolution, so only the ratio is checked: TIFF pages
			// 40 and 80 wide must give PDF pages whose widths differ by a factor of 2, to two
			// decimals.
			Assert.Equal(2.0, widths[1] / widths[0], 2);

			string src = Make("other.pdf", 1, 2);
			// ConvertFiles is given only the target type, and the converted file is expected
			// beside the source with the new extension.
			Assert.True(fc.ConvertFiles(new[] { src }, "tif"), Base.StatusMessage);
			Assert.Equal(2, TestFiles.TiffPageWidths(Path.ChangeExtension(src, ".tif")).Length);
		}

		/// <summary>
		/// With overwrite, the 30-wide page in out.tif is replaced and the sources are removed.
		/// Without it, the sources are appended after 30 and kept.
		/// </summary>
		[Theory]
		[InlineData(true, true, new[] { 40, 48 })]
		[InlineData(false, false, new[] { 30, 40, 48 })]
		public void ExportSelectedFiles_OverwritesOrAppendsWithProgress(bool Overwrite, bool RemoveOriginals, int[] Expected)
		{
			string[] sources = { Make("a.tif", 40), Make("b.tif", 48) };
			string dest = Make("out.tif", 30);
			Assert.True(fc.ExportSelectedFiles(sources, dest, Overwrite, RemoveOriginals), Base.StatusMessage);
			Assert.Equal(Expected, Pages(dest));
			// One progress step per source file: two files give a maximum of 2 and a final value
			// of 2.
			Assert.Equal(2, Base.ProgressMax);
			Assert.Equal(2, Base.CurrentProgress);
			Assert.All(sources, s => Assert.Equal(!RemoveOriginals, File.Exists(s)));
			// This call does not overwrite, so page 56 is appended in both cases.
			Assert.True(fc.ExportFile(Make("c.tif", 56), dest, false, false), Base.StatusMessage);
			Assert.Equal(Expected.Concat(new[] { 56 }), Pages(dest));
		}

		[Fact]
		public void PdfResolution_SetsRenderedPageSize()
		{
			fc.SetPDFResolution(72);
			string tif = Path.Combine(folder, "r.tif");
			Assert.True(fc.ConvertTiffFile(Make("r.pdf", 1), tif), Base.StatusMessage);
			// At 72 dpi one pixel stands for one point, so the rendered width equals the PDF page
			// width in points, 595 here.
			Assert.Equal(new[] { 595 }, TestFiles.TiffPageWidths(tif));
		}

		[Fact]
		public void SetJpegQuality_SetsJpegQualityAndTiffCompression()
		{
			string png = Path.Combine(folder, "noise.png");
			// A fixed seed makes the random noise the same on every run, and noise gives JPEG
			// little to compress, so the quality setting shows clearly in file size.
			var rnd = new System.Random(1);
			using (var bmp = new Bitmap(200, 200))
			{
				for (int x = 0; x < 200; x++)
					for (int y = 0; y < 200; y++)
						bmp.SetPixel(x, y, Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
				bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
			}
			string high = Path.Combine(folder, "high.jpg"), low = Path.Combine(folder, "low.jpg");
			fc.SetJpegQuality(100, 1, 3);
			Assert.True(fc.SaveImageAs(png, high, 1), Base.StatusMessage);
			fc.SetJpegQuality(10, 0, 3);
			Assert.True(fc.SaveImageAs(png, low, 1), Base.StatusMessage);
			// Quality 10 must give a file less than half the size of quality 100.
			Assert.True(new FileInfo(low).Length * 2 < new FileInfo(high).Length);

			// BWCompType 0 (None) for 1bpp pages; 1 (Group4) before
			string tif = Path.Combine(folder, "bw.tif");
			Assert.True(fc.ConvertTiffFile(Make("src.tif", 40), tif), Base.StatusMessage);
			// The second SetJpegQuality call, still in force, decides the compression of this
			// converted TIFF.
			using (Tiff t = Tiff.Open(tif, "r"))
				Assert.Equal(Compression.NONE, (Compression)t.GetField(TiffTag.COMPRESSION)[0].ToInt());
		}

		[Fact]
		public void IsNativePDFPage_AndNewClearsTheError()
		{
			Assert.True(fc.IsNativePDFPage(Make("a.pdf", 1), 1));
			Assert.False(fc.IsNativePDFPage(Make("a.tif", 40), 1));
			// A missing file counts as zero pages and leaves an exception behind, which New then
			// clears together with StatusMessage.
			Assert.Equal(0, fc.GetPageCount(Path.Combine(folder, "missing.pdf")));
			Assert.NotNull(Base.LastException);
			fc.New();
			Assert.Null(Base.LastException);
			Assert.Equal("", Base.StatusMessage);
		}

		[Fact]
		public void MissingSourceOrWrongType_FalseWithError()
		{
			string missing = Path.Combine(folder, "missing.tif"), tif = Make("a.tif", 40), txt = Path.Combine(folder, "a.txt");
			File.WriteAllText(txt, "x");
			AssertFails(() => fc.AppendFiles(missing, tif), "not found");
			// Wrapped as a test of the count against zero, so that a count of 0 makes the job
			// return false like the other failures.
			AssertFails(() => fc.GetPageCount(txt) != 0, "not a valid image");
			AssertFails(() => fc.MergeFile(new[] { tif, txt }, Path.Combine(folder, "m.tif"), false), "not a valid image");
			AssertFails(() => fc.ExportFile(tif, txt, true, false), "not a valid image");
			AssertFails(() => fc.InsertPages(tif, Png("one.png", 40), 1), "single page");
			// The failed insert into a single-page PNG left the source TIFF unchanged.
			Assert.Equal(new[] { 40 }, Pages(tif));

			// For a missing source, SplitFile still returns one non-null entry and reports the
			// error through StatusMessage.
			string[] made = fc.SplitFile(Path.Combine(folder, "missing.pdf"), Path.Combine(folder, "part.pdf"));
			Assert.NotNull(made.Single());
			Assert.Contains("not found", Base.StatusMessage);
		}

		[Fact]
		public void SaveTiffPageOrSavePDFPage_OtherType_FailsAndNothingWritten()
		{
			string tif = Make("a.tif", 40, 48), pdf = Make("a.pdf", 1, 2);
			string outTif = Path.Combine(folder, "p.tif"), outPdf = Path.Combine(folder, "p.pdf");
			AssertFails(() => fc.SaveTiffPage(pdf, outTif, 1), "TIFF");
			AssertFails(() => fc.SavePDFPage(tif, outPdf, 1), "PDF");
			// Neither failed call created its output file.
			Assert.False(File.Exists(outTif) || File.Exists(outPdf));
		}

		private void AssertFails(System.Func<bool> Job, string Message)
		{
			// Clearing the error first means the NotNull check can only pass if this job set it.
			Base.LastException = null;
			Assert.False(Job());
			Assert.Contains(Message, Base.StatusMessage);
			Assert.NotNull(Base.LastException);
		}
	}
}
