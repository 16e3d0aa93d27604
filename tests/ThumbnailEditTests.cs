using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Atalasoft.Imaging.WinControls;
using Simple.FileEditor;
using Simple.FileFunctions;
using Simple.ThumbnailEditor;
using Xunit;

namespace Simple.Tests
{
	public class ThumbnailEditTests
	{
		// One thumbnail per page, tagged with its file and frame; a file that is not what its extension says adds none.
		[Fact]
		public void PopulatePageThumbnails_AddsOneTaggedThumbnailPerPage()
		{
			string folder = TestFiles.NewFolder();
			string tif = TestFiles.MakeTiff(Path.Combine(folder, "a.tif"), 30, 40, 50);
			string pdf = TestFiles.MakePdf(Path.Combine(folder, "b.pdf"), "one", "two");
			foreach (var (file, pages) in new[] { (tif, 3), (pdf, 2) })
				using (ThumbnailView view = new ThumbnailView())
				{
					ThumbnailEdit.PopulatePageThumbnails(view, file);
					Assert.Equal(Enumerable.Range(1, pages).Select(n => "Page " + n), view.Items.Select(t => t.Text));
					Assert.Equal(Enumerable.Range(0, pages).Select(n => new FileFramePair(file, n)), view.Items.Select(t => (FileFramePair)t.Tag));
				}

			string notTiff = Path.Combine(folder, "c.tif");
			File.Copy(pdf, notTiff);
			using (ThumbnailView view = new ThumbnailView())
			{
				ThumbnailEdit.PopulatePageThumbnails(view, notTiff);
				Assert.Equal(0, view.Items.Count);
			}
		}

		// The thumbnails' order becomes the file's page order.
		[Fact]
		public void SaveImageOrder_RewritesPagesInThumbnailOrder()
		{
			string folder = TestFiles.NewFolder();
			string tif = TestFiles.MakeTiff(Path.Combine(folder, "a.tif"), 30, 40, 50);
			string pdf = TestFiles.MakePdf(Path.Combine(folder, "b.pdf"), "one", "two", "three");
			foreach (string file in new[] { tif, pdf })
				using (ThumbnailView view = new ThumbnailView())
				{
					ThumbnailEdit.PopulatePageThumbnails(view, file);
					Thumbnail last = view.Items[2];
					view.Items.Remove(last);
					view.Items.Insert(0, last);
					Assert.Null(ThumbnailEdit.SaveImageOrder(file, view));
				}
			Assert.Equal(new[] { 50, 30, 40 }, TestFiles.TiffPageWidths(tif));
			Assert.Equal(new[] { "three", "one", "two" }, TestFiles.PdfPageTexts(pdf));
		}

		// A thumbnail for a page the file no longer has, or a single-page image, whose page order
		// can't be written, fails the save, which returns the error and leaves the file alone.
		[Fact]
		public void SaveImageOrder_FailureReturnsErrorAndKeepsFile()
		{
			string folder = TestFiles.NewFolder();
			string png = Path.Combine(folder, "c.png");
			using (Bitmap bmp = new Bitmap(30, 20))
				bmp.Save(png, ImageFormat.Png);
			foreach (string file in new[] { TestFiles.MakeTiff(Path.Combine(folder, "a.tif"), 30, 40), TestFiles.MakePdf(Path.Combine(folder, "b.pdf"), "one", "two"), png })
				using (ThumbnailView view = new ThumbnailView())
				{
					byte[] before = File.ReadAllBytes(file);
					ThumbnailEdit.PopulatePageThumbnails(view, file, png == file ? 1 : 3);
					Assert.NotNull(ThumbnailEdit.SaveImageOrder(file, view));
					Assert.Equal(before, File.ReadAllBytes(file));
				}
		}

		// The selected files of the folder view and the selected pages of the page view.
		[Fact]
		public void GetSelected_FollowsTheSelection()
		{
			string folder = TestFiles.NewFolder();
			string a = TestFiles.MakeTiff(Path.Combine(folder, "a.tif"), 30, 40, 50);
			TestFiles.MakePdf(Path.Combine(folder, "b.pdf"), "one");
			File.WriteAllText(Path.Combine(folder, "b.txt"), "not shown");
			string c = TestFiles.MakeTiff(Path.Combine(folder, "c.tif"), 30);
			using (FolderThumbnailView files = new FolderThumbnailView { Filter = "tif,pdf" })
			{
				files.Path = folder;
				files.Items[0].Selected = true;
				files.Items[2].Selected = true;
				Assert.Equal(new[] { a, c }, ThumbnailEdit.GetSelectedFiles(files));
				Assert.Equal(new[] { new FileFramePair(a, 0), new FileFramePair(c, 0) }, ThumbnailEdit.GetSelectedFileFrames(files));
			}
			using (ThumbnailView pages = new ThumbnailView())
			{
				ThumbnailEdit.PopulatePageThumbnails(pages, a);
				pages.Items[1].Selected = true;
				pages.Items[2].Selected = true;
				Assert.Equal(new[] { new FileFramePair(a, 1), new FileFramePair(a, 2) }, ThumbnailEdit.GetSelectedPages(pages));
			}
		}

		// Pages of TIFF and PDF, 1 for other types, the stream left where it was; ConvertRes rounds ..99 up.
		[Fact]
		public void GetPageCountAndConvertRes()
		{
			string folder = TestFiles.NewFolder();
			string tif = TestFiles.MakeTiff(Path.Combine(folder, "a.tif"), 30, 40, 50);
			string pdf = TestFiles.MakePdf(Path.Combine(folder, "b.pdf"), "one", "two");
			foreach (var (file, type, pages) in new[] { (tif, FileTypes.DocFileTypes.TIFF, 3), (pdf, FileTypes.DocFileTypes.PDF, 2), (tif, FileTypes.DocFileTypes.JPEG, 1) })
				using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
				{
					Assert.Equal(pages, ThumbnailEdit.GetPageCount(fs, type));
					Assert.Equal(0, fs.Position);
				}
			Assert.Equal(new[] { 300, 1200, 300, 250 }, new[] { 299, 1199, 300, 250 }.Select(ThumbnailEdit.ConvertRes));
		}
	}
}
