// Part of the stand-in for the Atalasoft imaging SDK: a PDF as a list of pages that can be
// reordered, taken from other PDFs and saved again (pages copied with PdfPig's builder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Atalasoft.Utils;
using UglyToad.PdfPig.Writer;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace Atalasoft.PdfDoc
{
	public class PdfDocument : IDisposable
	{
		private readonly PigDocument _doc;

		public PdfDocument() { }

		/// <summary>The file stays open (as each page's Stream) until a page's Stream is closed.</summary>
		public PdfDocument(string FileName) : this(new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read)) { }

		public PdfDocument(Stream Stream)
		{
			_doc = PigDocument.Open(StreamBytes.ReadAll(Stream));
			for (int i = 1; i <= _doc.NumberOfPages; i++)
				Pages.Add(new PdfPage(Stream, _doc, i));
		}

		public PdfPageCollection Pages { get; } = new PdfPageCollection();

		public void Save(string FileName)
		{
			PdfDocumentBuilder builder = new PdfDocumentBuilder();
			foreach (PdfPage p in Pages)
				builder.AddPage(p.Document, p.Number);
			File.WriteAllBytes(FileName, builder.Build());
		}

		/// <summary>Releases the parsed source; its pages cannot be saved afterwards.</summary>
		public void Dispose()
		{
			_doc?.Dispose();
		}
	}

	public class PdfPageCollection : IEnumerable<PdfPage>
	{
		private readonly List<PdfPage> _pages = new List<PdfPage>();
		public PdfPage this[int Index] => _pages[Index];
		public void Add(PdfPage Page) => _pages.Add(Page);
		public void Insert(int Index, PdfPage Page) => _pages.Insert(Index, Page);
		public void RemoveAt(int Index) => _pages.RemoveAt(Index);
		public IEnumerator<PdfPage> GetEnumerator() => _pages.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => _pages.GetEnumerator();
	}

	public class PdfPage
	{
		internal PdfPage(Stream Stream, PigDocument Document, int Number)
		{
			this.Stream = Stream;
			this.Document = Document;
			this.Number = Number;
		}

		/// <summary>The source document's stream.</summary>
		public Stream Stream { get; }
		internal PigDocument Document { get; }
		internal int Number { get; }
	}
}
