// Part of the stand-in for the Atalasoft imaging SDK (Atalasoft.dotImage.WinControls).
using System.IO;
using System.Linq;

namespace Atalasoft.Imaging.WinControls
{
	/// <summary>A ThumbnailView of the files in the folder Path, limited to Filter's extensions when set.</summary>
	public class FolderThumbnailView : ThumbnailView
	{
		private string path = string.Empty;
		private string filter = string.Empty;

		/// <summary>Setting it lists that folder's files again.</summary>
		public string Path
		{
			get { return path; }
			set { path = value; LoadFolder(); }
		}

		/// <summary>Extensions to show, such as "tif,pdf,jpg" or "*.tif;*.pdf"; empty shows every file.</summary>
		public string Filter
		{
			get { return filter; }
			set { filter = value; LoadFolder(); }
		}

		private void LoadFolder()
		{
			Items.Clear();
			if (!Directory.Exists(path))
				return;
			string[] types = filter.Split(',', ';').Select(x => Extension(x.Trim())).Where(x => x.Length > 0).ToArray();
			foreach (string file in Directory.GetFiles(path).OrderBy(f => f, System.StringComparer.OrdinalIgnoreCase))
				if (types.Length == 0 || types.Contains(Extension(file)))
					Items.Add(file, 0, System.IO.Path.GetFileName(file));
		}

		/// <summary>"tif" for "a.TIFF", "*.tif" or "tiff"; "jpg" for jpeg and jpe.</summary>
		private static string Extension(string Name)
		{
			string ext = System.IO.Path.GetExtension(Name).TrimStart('.');
			ext = (ext.Length > 0 ? ext : Name).ToLowerInvariant();
			return ext == "tiff" ? "tif" : ext == "jpeg" || ext == "jpe" ? "jpg" : ext;
		}
	}
}
