// Part of the stand-in for the Atalasoft imaging SDK (Atalasoft.dotImage.WinControls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging.WinControls
{
	/// <summary>
	/// A list of thumbnails, each the page of a file decoded through RegisteredDecoders and scaled to
	/// ThumbnailSize; ErrorImage stands for a page that cannot be decoded. With AllowDragReorder,
	/// thumbnails dragged within the view are moved to where they are dropped.
	/// </summary>
	public class ThumbnailView : ListView
	{
		private readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth24Bit, ImageSize = new Size(96, 96) };
		private bool allowDragReorder;

		public ThumbnailView()
		{
			View = View.LargeIcon;
			LargeImageList = images;
			Items = new ThumbnailCollection(this);
		}

		public event ThumbnailEventHandler ThumbnailDoubleClicked;
		public event ThumbnailLoadEventHandler BeforeThumbnailLoad;

		public new ThumbnailCollection Items { get; }
		public Image ErrorImage { get; set; }

		/// <summary>Setting it redraws every thumbnail at the new size.</summary>
		public Size ThumbnailSize
		{
			get { return images.ImageSize; }
			set
			{
				images.Images.Clear();
				images.ImageSize = value;
				foreach (Thumbnail t in Items)
					LoadThumbnail(t);
			}
		}

		/// <summary>Lets selected thumbnails be dragged to a new place in this view (and turns on AllowDrop).</summary>
		public bool AllowDragReorder
		{
			get { return allowDragReorder; }
			set { allowDragReorder = value; AllowDrop |= value; }
		}

		/// <summary>Read from each item's Selected state, so it also works before the window exists.</summary>
		public new ReadOnlyCollection<Thumbnail> SelectedItems => Items.Where(t => t.Selected).ToList().AsReadOnly();
		public new ReadOnlyCollection<int> SelectedIndices => SelectedItems.Select(t => t.Index).ToList().AsReadOnly();

		public new Thumbnail FocusedItem => (Thumbnail)base.FocusedItem;

		public new Thumbnail GetItemAt(int x, int y) => (Thumbnail)base.GetItemAt(x, y);

		/// <summary>Decodes the thumbnail's page (or takes a BeforeThumbnailLoad handler's image) into the image list.</summary>
		internal void LoadThumbnail(Thumbnail Item)
		{
			Image picture = ErrorImage;
			try
			{
				ThumbnailLoadEventArgs e = new ThumbnailLoadEventArgs(Item.FilePath);
				BeforeThumbnailLoad?.Invoke(this, e);
				if (e.Image != null)
					picture = e.Image.ToBitmap();
				else
					using (Stream s = File.OpenRead(Item.FilePath))
					using (AtalaImage page = RegisteredDecoders.GetDecoder(s).Read(s, Item.Frame, null))
						picture = page.ToBitmap();
			}
			catch
			{
				// No decoder for the file, or a damaged page: ErrorImage stands in.
			}
			if (picture == null)
				return;
			Item.ImageIndex = images.Images.Count;
			images.Images.Add(Fit(picture));
			if (picture != ErrorImage)
				picture.Dispose();
		}

		/// <summary>The picture scaled to fit ThumbnailSize, centred on white.</summary>
		private Bitmap Fit(Image Picture)
		{
			Size size = ThumbnailSize;
			double scale = Math.Min((double)size.Width / Picture.Width, (double)size.Height / Picture.Height);
			int w = Math.Max(1, (int)(Picture.Width * scale)), h = Math.Max(1, (int)(Picture.Height * scale));
			Bitmap result = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.Clear(Color.White);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(Picture, (size.Width - w) / 2, (size.Height - h) / 2, w, h);
			}
			return result;
		}

		internal void ClearImages() => images.Images.Clear();

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			Thumbnail t = GetItemAt(e.X, e.Y);
			if (t != null)
				ThumbnailDoubleClicked?.Invoke(this, new ThumbnailEventArgs(t));
		}

		/// <summary>Dragging selected thumbnails carries a ThumbnailDragDropOperation.</summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			if (AllowDragReorder && SelectedItems.Count > 0)
				DoDragDrop(new ThumbnailDragDropOperation(this, SelectedItems.ToArray()), DragDropEffects.Move | DragDropEffects.Copy);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			if (OwnDrag(e) != null)
				e.Effect = DragDropEffects.Move;
			base.OnDragOver(e);
		}

		/// <summary>Thumbnails dragged within this view go before the one dropped on, or to the end.</summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			ThumbnailDragDropOperation op = OwnDrag(e);
			if (op != null)
			{
				Point p = PointToClient(new Point(e.X, e.Y));
				Thumbnail target = GetItemAt(p.X, p.Y);
				int to = target == null ? Items.Count : target.Index;
				to -= op.Items.Count(t => t.Index < to);
				foreach (Thumbnail t in op.Items)
					Items.Remove(t);
				for (int i = 0; i < op.Items.Length; i++)
					Items.Insert(to + i, op.Items[i]);
			}
			base.OnDragDrop(e);
		}

		private ThumbnailDragDropOperation OwnDrag(DragEventArgs e)
		{
			ThumbnailDragDropOperation op = e.Data.GetData(typeof(ThumbnailDragDropOperation)) as ThumbnailDragDropOperation;
			return AllowDragReorder && op != null && op.Source == this ? op : null;
		}
	}

	/// <summary>The view's thumbnails; Add decodes the new thumbnail's page.</summary>
	public class ThumbnailCollection : IEnumerable<Thumbnail>
	{
		private readonly ThumbnailView owner;
		private ListView.ListViewItemCollection items => ((ListView)owner).Items;

		internal ThumbnailCollection(ThumbnailView Owner) { owner = Owner; }

		public int Count => items.Count;
		public Thumbnail this[int Index] => (Thumbnail)items[Index];

		public Thumbnail Add(string FilePath, int Frame, string Text)
		{
			Thumbnail t = new Thumbnail(FilePath, Frame, Text);
			owner.LoadThumbnail(t);
			items.Add(t);
			return t;
		}

		public void Insert(int Index, Thumbnail Item) => items.Insert(Index, Item);
		public void Remove(Thumbnail Item) => items.Remove(Item);

		public void Clear()
		{
			items.Clear();
			owner.ClearImages();
		}

		public IEnumerator<Thumbnail> GetEnumerator() => items.Cast<Thumbnail>().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
