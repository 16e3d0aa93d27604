// Part of the stand-in for the Atalasoft imaging SDK: PDF text extraction and search, handing on
// to PdfPig. A page's text is its letters in order; character positions count in that text.
using System;
using System.IO;
using System.Linq;
using Atalasoft.Utils;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace Atalasoft.Pdf.TextExtract
{
	public class PdfTextDocument : IDisposable
	{
		private readonly PigDocument _doc;

		public PdfTextDocument(string FileName) { _doc = PigDocument.Open(File.ReadAllBytes(FileName)); }

		/// <summary>Reads the stream; it is left open.</summary>
		public PdfTextDocument(Stream Stream) { _doc = PigDocument.Open(StreamBytes.ReadAll(Stream)); }

		public int PageCount => _doc.NumberOfPages;

		/// <summary>Index is zero-based.</summary>
		public PdfTextPage GetPage(int Index)
		{
			return new PdfTextPage(string.Concat(_doc.GetPage(Index + 1).Letters.Select(l => l.Value)));
		}

		public void Dispose() { _doc.Dispose(); }
	}

	public class PdfTextPage
	{
		private readonly string _text;
		internal PdfTextPage(string Text) { _text = Text; }

		public int CharCount => _text.Length;

		public string GetText(int Start, int Count) => _text.Substring(Start, Count);

		/// <summary>Hits at or after StartIndex; call FindNext on the results for each hit.</summary>
		public PdfSearchResults Search(int StartIndex, string Text, bool MatchCase, bool WholeWord)
		{
			return new PdfSearchResults(_text, StartIndex, Text, MatchCase, WholeWord);
		}
	}

	public class PdfSearchResults : IDisposable
	{
		private string _page;
		private readonly string _find;
		private readonly bool _matchCase, _wholeWord;
		private int _next;

		internal PdfSearchResults(string Page, int StartIndex, string Find, bool MatchCase, bool WholeWord)
		{
			_page = Page;
			_next = StartIndex;
			_find = Find;
			_matchCase = MatchCase;
			_wholeWord = WholeWord;
		}

		public bool HasResults { get; private set; }
		public int StartIndex { get; private set; }
		public int CharCount { get; private set; }

		/// <summary>Moves to the next hit: the first at or after the search's start, then each following one.</summary>
		public void FindNext()
		{
			HasResults = false;
			int i = _next;
			while (i <= _page.Length && (i = _page.IndexOf(_find, i, _matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) >= 0)
			{
				if (!_wholeWord || (!IsWordChar(i - 1) && !IsWordChar(i + _find.Length)))
				{
					HasResults = true;
					StartIndex = i;
					CharCount = _find.Length;
					_next = i + _find.Length;
					return;
				}
				i++;
			}
			_next = _page.Length + 1;
		}

		private bool IsWordChar(int Index) => Index >= 0 && Index < _page.Length && char.IsLetterOrDigit(_page[Index]);

		public void Dispose() { _page = string.Empty; }
	}
}
