/*
 * These tests check how FileTypes sorts file names into types by extension and how Files makes
 * unused names and tells full file paths apart from other paths.
 */
using System.IO;
using Simple.FileFunctions;
using Xunit;

namespace Simple.Tests
{
	/// <summary>
	/// The file rules every part rests on: which files count as which type, and the names made for new files.
	/// </summary>
	public class FileFunctionsTests
	{
		[Fact]
		public void FileTypes_TellTypesByExtension()
		{
			// Matching ignores case, counts TIFF as tif and jpeg as jpg, and a name without an
			// extension matches nothing.
			Assert.True(FileTypes.IsInType(@"C:\a\Scan.TIFF", "jpg,jpe,gif,png,bmp,tif,ico"));
			Assert.True(FileTypes.IsInType("photo.jpeg", "jpg"));
			Assert.False(FileTypes.IsInType("notes.txt", "jpg,jpe,gif,png,bmp,tif,ico"));
			Assert.False(FileTypes.IsInType("noextension", "tif"));
			Assert.Equal(FileTypes.DocFileTypes.JPEG, FileTypes.GetFileType("a.jpe"));
			Assert.True(FileTypes.IsMultiPage("a.pdf") && FileTypes.IsMultiPage("a.tif"));
			Assert.False(FileTypes.IsMultiPage("a.png"));
		}

		[Fact]
		public void Files_UniqueFileAndIsFullPath()
		{
			string folder = TestFiles.NewFolder(), file = Path.Combine(folder, "a.tif");
			// A free name comes back unchanged. Once a.tif and a-0001.tif exist, the next
			// four-digit number after the separator, 0002, is used.
			Assert.Equal(file, Files.UniqueFile(file, 4, "-", false));
			File.WriteAllText(file, "");
			File.WriteAllText(Path.Combine(folder, "a-0001.tif"), "");
			Assert.Equal(Path.Combine(folder, "a-0002.tif"), Files.UniqueFile(file, 4, "-", false));
			Assert.True(Files.IsFullPath(file) && Files.IsFullPath(@"C:\scans\a.tif"));
			// Both a bare file name and a folder path count as not full.
			Assert.False(Files.IsFullPath("a.tif") || Files.IsFullPath(folder));
		}
	}
}
