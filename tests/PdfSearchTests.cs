/*
 * Checks page text extraction and the Find search over a three-page PDF built per test, recording
 * each hit through a callback into a shared list. GetPdfText takes 1-based page numbers while hits
 * report 0-based pages. FindNext resumes from its last hit on each call and returns the matched
 * text or an empty string, and the tests check how it wraps, stops and counts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Atalasoft.Imaging;
using Simple.View;
using Xunit;

namespace Simple.Tests
{
	// The text pane and Find: PdfText and PdfDocumentSearch over a PDF made here.
	public class PdfSearchTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own file; "beta" sits on
		/// pages 0 and 2, and "gamma" only on page 1.
		/// </summary>
		private readonly string pdf = TestFiles.MakePdf(Path.Combine(TestFiles.NewFolder(), "find.pdf"), "alpha beta alpha", "gamma", "beta delta");
		private readonly List<(int Page, int Start, int Length)> hits = new List<(int, int, int)>();

		/// <summary>
		/// Keeps only the page, start index and length of each hit, ignoring the page object and
		/// the stream.
		/// </summary>
		private void OnFind(Atalasoft.Pdf.TextExtract.PdfTextPage Page, int PageNum, int CharIndex, int Len, AtalaFileStream Stream) => hits.Add((PageNum, CharIndex, Len));

		[Fact]
		public void GetPdfText_GivesPageTextOrEmpty()
		{
			Assert.Equal("gamma", PdfText.GetPdfText(pdf, 2));
			// Page 4 is past the three pages, so empty text comes back.
			Assert.Equal("", PdfText.GetPdfText(pdf, 4));
			string notPdf = Path.ChangeExtension(pdf, "txt");
			File.WriteAllText(notPdf, "plain text");
			Assert.Equal("", PdfText.GetPdfText(notPdf, 1));
		}

		[Fact]
		public void FindNext_ResumesWrapsAndCounts()
		{
			using (AtalaFileStream stream = new AtalaFileStream(pdf, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				PdfDocumentSearch search = new PdfDocumentSearch(0);
				Assert.Equal("beta", search.FindNext(stream, "beta", false, false, OnFind));
				Assert.Equal("beta", search.FindNext(stream, "beta", false, false, OnFind));
				// "beta" starts at index 6 of "alpha beta alpha", and the second call skips page 1
				// to reach page 2.
				Assert.Equal(new[] { (0, 6, 4), (2, 0, 4) }, hits);
				Assert.Equal((1, 1, 2), (search.pageAnnoCount, search.totalAnnoCount, search.totalFindPages));
				// past the last page it wraps to the first
				Assert.Equal("beta", search.FindNext(stream, "beta", false, false, OnFind));
				Assert.Equal((0, 6, 4), hits.Last());
				Assert.Equal("", search.FindNext(stream, "zeta", false, false, OnFind));
				Assert.Equal(3, hits.Count);

				search = new PdfDocumentSearch(0);
				// With the third argument true, the pattern matches "delta" at index 5 of "beta
				// delta", after the five characters "beta ".
				Assert.Equal("delta", search.FindNext(stream, "d[a-z]+a", true, false, OnFind, false, true));
				Assert.Equal((2, 5, 5), hits.Last());
			}
		}

		[Fact]
		public void FindNext_StopOnLastPageSignalsTheEnd()
		{
			using (AtalaFileStream stream = new AtalaFileStream(pdf, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				PdfDocumentSearch search = new PdfDocumentSearch(0);
				Assert.Equal("beta", search.FindNext(stream, "beta", false, false, OnFind, true));
				Assert.Equal("beta", search.FindNext(stream, "beta", false, false, OnFind, true));
				Assert.Equal("", search.FindNext(stream, "beta", false, false, OnFind, true));
				// A page of -2 with zero start and length is the signal that the search ended.
				Assert.Equal((-2, 0, 0), hits.Last());

				// hits on the starting page alone: the lap back ends the search without counting them again
				hits.Clear();
				search = new PdfDocumentSearch(0);
				Assert.Equal("gamma", search.FindNext(stream, "gamma", false, false, OnFind, true));
				Assert.Equal("", search.FindNext(stream, "gamma", false, false, OnFind, true));
				Assert.Equal(new[] { (1, 0, 5), (-2, 0, 0) }, hits);
				Assert.Equal(1, search.pageAnnoCount + search.totalAnnoCount);
			}
			// a page without text is passed over
			hits.Clear();
			string scanned = TestFiles.MakePdf(Path.Combine(TestFiles.NewFolder(), "scanned.pdf"), "alpha", "", "delta");
			using (AtalaFileStream stream = new AtalaFileStream(scanned, FileMode.Open, FileAccess.Read, FileShare.Read))
				Assert.Equal("delta", new PdfDocumentSearch(0).FindNext(stream, "delta", false, false, OnFind, true));
		}
	}
}
