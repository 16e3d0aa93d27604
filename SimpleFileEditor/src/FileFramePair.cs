/*
 * Pairs a file path with a frame index, as SelectMatchingFrames builds them. ToString shows only
 * the file name without its directory.
 */
using System.IO;

namespace Simple.FileEditor
{
    public struct FileFramePair
    {
        private string _fileName;
        private int _frame;

        public FileFramePair(string fileName, int frame)
        {
            _fileName = fileName;
            _frame = frame;
        }

		public string FileName { get => _fileName; set => _fileName = value; }
		public int Frame { get => _frame; set => _frame = value; }

		public override string ToString()
        {
	        return Path.GetFileName(_fileName);
        }
    }
}
