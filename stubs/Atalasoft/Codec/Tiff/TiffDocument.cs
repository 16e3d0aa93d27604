// Part of the stand-in for the Atalasoft imaging SDK: a TIFF as a list of pages that can be
// reordered, taken from other TIFFs and saved again.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Atalasoft.Imaging.Codec.Tiff
{
	public class TiffDocument
	{
		public TiffDocument() { }

		/// <summary>The file stays open (as each page's Stream) until a page's Stream is closed.</summary>
		public TiffDocument(string FileName) : this(new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read)) { }

		public TiffDocument(Stream Stream)
		{
			int count = new TiffDecoder().GetImageInfo(Stream).FrameCount;
			for (int i = 0; i < count; i++)
				Pages.Add(new TiffPage(Stream, i));
		}

		public TiffPageCollection Pages { get; } = new TiffPageCollection();

		/// <summary>Quality of pages saved with JPEG compression.</summary>
		public int JpegQuality { get; set; } = 80;

		/// <summary>Each page keeps its own compression.</summary>
		public void Save(Stream Stream)
		{
			List<KeyValuePair<AtalaImage, TiffCompression>> pages = new List<KeyValuePair<AtalaImage, TiffCompression>>();
			foreach (TiffPage p in Pages)
				pages.Add(new KeyValuePair<AtalaImage, TiffCompression>(p.Image, p.Compression));
			TiffEncoder.Write(Stream, pages, JpegQuality);
		}

		public void Save(string FileName)
		{
			using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite))
				Save(fs);
		}
	}

	public class TiffPageCollection : IEnumerable<TiffPage>
	{
		private readonly List<TiffPage> _pages = new List<TiffPage>();
		public TiffPage this[int Index] => _pages[Index];
		public void Add(TiffPage Page) => _pages.Add(Page);
		public void Insert(int Index, TiffPage Page) => _pages.Insert(Index, Page);
		public void RemoveAt(int Index) => _pages.RemoveAt(Index);
		public IEnumerator<TiffPage> GetEnumerator() => _pages.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => _pages.GetEnumerator();
	}

	public class TiffPage
	{
		private AtalaImage _image;
		private readonly int _frame;

		public TiffPage(AtalaImage Image, TiffCompression Compression)
		{
			_image = Image;
			this.Compression = Compression;
		}

		internal TiffPage(Stream Stream, int Frame)
		{
			this.Stream = Stream;
			_frame = Frame;
			Compression = TiffDecoder.PageCompression(Stream, Frame);
		}

		/// <summary>The source file's stream; null for a new page.</summary>
		public Stream Stream { get; }

		/// <summary>The decoded page (decoded on first use).</summary>
		public AtalaImage Image => _image ?? (_image = new TiffDecoder().Read(Stream, _frame, null));

		internal TiffCompression Compression { get; }
	}
}
