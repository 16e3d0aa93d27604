// Part of the stand-in for the Atalasoft imaging SDK (Atalasoft.dotImage.WinControls).
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls
{
	/// <summary>One thumbnail of a ThumbnailView: a page (Frame, zero-based) of the file FilePath.</summary>
	public class Thumbnail : ListViewItem
	{
		public Thumbnail(string FilePath, int Frame, string Text) : base(Text)
		{
			this.FilePath = FilePath;
			this.Frame = Frame;
		}

		public string FilePath { get; }
		public int Frame { get; }
	}

	public delegate void ThumbnailEventHandler(object sender, ThumbnailEventArgs e);

	public class ThumbnailEventArgs : System.EventArgs
	{
		public ThumbnailEventArgs(Thumbnail Thumbnail) { this.Thumbnail = Thumbnail; }
		public Thumbnail Thumbnail { get; }
	}

	public delegate void ThumbnailLoadEventHandler(object sender, ThumbnailLoadEventArgs e);

	/// <summary>Raised before a thumbnail is decoded; a handler that sets Image supplies the picture itself.</summary>
	public class ThumbnailLoadEventArgs : System.EventArgs
	{
		public ThumbnailLoadEventArgs(string FileName) { this.FileName = FileName; }
		public string FileName { get; }
		public AtalaImage Image { get; set; }
	}

	/// <summary>The data a drag of thumbnails out of a ThumbnailView carries.</summary>
	public class ThumbnailDragDropOperation
	{
		public ThumbnailDragDropOperation(ThumbnailView Source, Thumbnail[] Items)
		{
			this.Source = Source;
			this.Items = Items;
		}

		public ThumbnailView Source { get; }
		public Thumbnail[] Items { get; }
	}
}
