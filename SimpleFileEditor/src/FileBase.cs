/*
 * Holds the shared settings, progress state and input checks for file editing operations whose
 * real work a derived class supplies. Each public operation only resets the progress and cancel
 * fields and then calls CheckSourceDest. That check tests the destination type and each source's
 * existence and extension, and it records the destination on success. Any exception goes through
 * HandleErr into StatusMessage and LastException and turns into a false result, so callers read
 * those fields after a failure. Frame selection builds FileFramePair arrays one match at a time.
 */
using System;
using Simple.FileFunctions;

namespace Simple.FileEditor
{
    public abstract class FileBase
    {
        public enum CompressionType
        {
            None,
            Group4,
            LZW,
            JPEG
        }

        //Public Properties
        public string StatusMessage = string.Empty;
        /// <summary>
        /// Batch operations set this to the number of source files and reset CurrentProgress to 0.
        /// </summary>
        public int ProgressMax = 100;
        public int JpegQuality = 100;
        public int PDFResolution = 300;

        public string FileBeingProcessed = string.Empty;
        public int CurrentProgress = 0;

		/// <summary>
		/// Holds the most recent exception passed to HandleErr; nothing in this class clears it
		/// when a later call succeeds.
		/// </summary>
		public Exception LastException = null;

        //Default encoding to use
		public CompressionType BWCompression = CompressionType.Group4;
		public CompressionType ColorCompression = CompressionType.JPEG;

        //Cancel any progress, if possible
        public bool CancelCurrentOp;

        //Default guts require derived class

		public abstract void New();

		public abstract int GetPageCount(string SourceFile);

		//Convenience methods, counting milliseconds convert to seconds
		private string ConvertToSeconds(long ms)
		{
			if (ms >= 1000)
			{
				// Splits the digits three from the end, so 12345 ms gives "12.345"; below 1000 the
				// else branch pads to three digits, so 45 ms gives "0.045".
				return ms.ToString().Substring(0, ms.ToString().Length - 3) + "." + ms.ToString().Substring(ms.ToString().Length - 3);
			}
			else
				return "0." + ms.ToString("000");
		}
		//Decorator for error traps
		public virtual void HandleErr(Exception ex)
		{
			// Overrides can add their own handling, but every error path here relies on these two
			// fields being set.
			StatusMessage = ex.Message;
			LastException = ex;
		}
		
		//Some common error checking code, saves repetitive code
        private bool CheckSourceDest(string[] SourceFiles, string DestFile, bool MultiPageOutput = false)
        {
			// A null DestFile skips both destination checks, which is how ConvertFiles validates
			// sources alone. The multi-page test runs only when MultiPageOutput is true. Any
			// exception, including one from a null SourceFiles array, ends in HandleErr and false.
			try
			{
                //If DestFile is alloc, check file is valid type

				if (DestFile != null && 
					MultiPageOutput && FileTypes.IsMultiPage(DestFile) == false)
                        throw new Exception("Cannot append pages to single page file " + DestFile);

				// The destination passes only if its type is one of the listed image types or PDF.
				if (DestFile != null &&
					FileTypes.IsInType(DestFile, "jpg,jpe,gif,png,bmp,tif,ico") == false &&
					FileTypes.IsInType(DestFile, "pdf") == false)
						    throw new Exception("Output file not a valid image " + DestFile);
        
				//Check SourceFile Set exists and is an image file
                foreach(string Source in SourceFiles)
                {
                    // Existence is tested before type, so a missing file reports "File not found"
                    // even if its extension is also wrong.
                    if (!System.IO.File.Exists(Source))
                        throw new Exception("File not found " + Source);

                    if(FileTypes.IsInType(Source, "jpg,jpe,gif,png,bmp,tif,ico") == false &&
                        FileTypes.IsInType(Source, "pdf") == false)
                        throw new Exception("Source file not a valid image " + Source);
                }

				// Reached only when every check has passed; it is null after ConvertFiles.
				FileBeingProcessed = DestFile;
                return true;
			}
			catch(Exception ex)
			{
				HandleErr(ex);
                return false;
			}
        }

		/// <summary>
		/// The base version looks only at the file type, so PageNum has no effect and every page of
		/// a PDF counts.
		/// </summary>
		public virtual bool IsNativePDFPage(string fileName, int PageNum)
		{
			if(FileTypes.IsInType(fileName,"pdf"))
				return true;
			return false;
		}
    
        //Prep and check only
		public virtual bool AppendFiles(string SourceFile, string DestFile)
        {
			return CheckSourceDest(Strings.StringArray(SourceFile), DestFile);
        }
    
        //Prep and check only
		public virtual bool ExportSelectedFiles(string[] SourceFiles, string DestFile, bool Overwrite, bool RemoveOriginals)
        {
			try
			{
                // For a one-dimensional array this equals Length, so three source files give 3.
                ProgressMax = SourceFiles.GetUpperBound(0) + 1;
                CurrentProgress = 0;
                CancelCurrentOp = false;

				return CheckSourceDest(SourceFiles, DestFile);
			}
			catch(Exception ex)
			{
				HandleErr(ex);
                return false;
			}
        }

		public virtual bool ConvertFiles(string[] SourceFiles, string FileType)
		{
			try
			{
				ProgressMax = SourceFiles.GetUpperBound(0) + 1;
				CurrentProgress = 0;
				CancelCurrentOp = false;

				// FileType is not checked here; only the sources are validated.
				return CheckSourceDest(SourceFiles, null);
			}
			catch (Exception ex)
			{
				HandleErr(ex);
				return false;
			}
		}
        //Prep and check only
		public virtual string[] SplitFile(string SourceFile, string DestFile, string Separator = "_", int PageNumberLength = 4, int FileSize = 1)
        {
			// On success the single slot stays null. On failure it holds a message, and the
			// specific reason from the check is in StatusMessage.
			string[] filesCreated = new string[1];
			try
            {
				CurrentProgress = 0;
                CancelCurrentOp = false;
				if (!CheckSourceDest(Strings.StringArray(SourceFile), DestFile))
                    filesCreated[0] = "File not found";


			}
			catch (Exception ex)
            {
				HandleErr(ex);
				filesCreated[0] = ex.Message;
			}

			return filesCreated;
		}
        //Prep and check only
		public virtual bool MergeFile(string[] SourceFiles, string DestFile, bool RemoveSource = true)
        {
			try
			{
                ProgressMax = SourceFiles.GetUpperBound(0) + 1;
                CurrentProgress = 0;
                CancelCurrentOp = false;

				return CheckSourceDest(SourceFiles, DestFile);
			}
			catch(Exception ex)
			{
				HandleErr(ex);
                return false;
			}
        }
    
        //Prep and check only
		public virtual bool InsertPages(string SourceFile, string DestFile, int InsertBeforePage)
        {
			// Passing true makes the destination also pass the multi-page type test.
			return CheckSourceDest(Strings.StringArray(SourceFile), DestFile, true);
        }
    
		/// <summary>
		/// The base version performs no checks and always reports success.
		/// </summary>
		public virtual bool ReplacePDFPage(string SourceFile, string DestFile, int InPageNumber, int OutPageNumber)
        {
			return true;
        }
    
        //Prep and check only
		public virtual bool SaveTiffPage(string SourceFile, string DestFile, int PageNumber, int NewDPIX = 0, int NewDPIY = 0, bool ConvertPages = false)
        {
            try
            {
                // A failed check has already been recorded by HandleErr, so the else branch just
                // returns false.
                if (CheckSourceDest(Strings.StringArray(SourceFile), DestFile))
                {
					// Both files must be TIFF; a mismatch fails like the other checks.
					if (!(FileTypes.IsInType(SourceFile, "tif") && FileTypes.IsInType(DestFile, "tif")))
                        throw new Exception("Source and destination must both be TIFF files");
                }
                else
                    return false;
                return true;
            }
            catch(Exception ex)
            {
				HandleErr(ex);
                return false;
            }
        }
    
        //Prep and check only
        public virtual bool SavePDFPage(string SourceFile, string DestFile, int PageNumber)
        {
            try
            {
                if (CheckSourceDest(Strings.StringArray(SourceFile), DestFile))
                {
					// Both files must be PDF; a mismatch fails like the other checks.
					if (!(FileTypes.IsInType(SourceFile, "pdf") && FileTypes.IsInType(DestFile, "pdf")))
                        throw new Exception("Source and destination must both be PDF files");
                }
                else
                    return false;
                return true;
            }
            catch(Exception ex)
            {
				HandleErr(ex);
                return false;
            }
        }
    
        //Prep and check only
		public virtual bool SaveImageAs(string SourceFile, string DestFile, int PageNumber)
        {
			return CheckSourceDest(Strings.StringArray(SourceFile), DestFile);
        }
    
        //Prep and check only
		public virtual bool SavePagesAs(string SourceFile, string DestFile, int[] PageNumbers)
        {
			return CheckSourceDest(Strings.StringArray(SourceFile), DestFile);
        }
    
		public virtual bool ConvertTiffFile(string SourceFile, string DestFile)
        {
			return CheckSourceDest(Strings.StringArray(SourceFile), DestFile);
        }

        //Set encoding parameters
        public virtual void SetJpegQuality(int NewValue, int BWCompType, int ColorCompType)
        {
            // Accepts 1 to 100; any other value leaves the previous quality in place.
            if (NewValue > 0 && NewValue <= 100)
                JpegQuality = NewValue;

			// The int maps by declaration order: 0 None, 1 Group4, 2 LZW, 3 JPEG. The compression
			// types are set even when the quality is rejected.
			BWCompression = (CompressionType)BWCompType;
			ColorCompression = (CompressionType)ColorCompType;
		}

        public virtual void SetPDFResolution(int NewValue)
        {
            // Accepts 1 to 9999; any other value keeps the current resolution.
            if (NewValue > 0 && NewValue < 10000)
                PDFResolution = NewValue;
        }

        /// <summary>
        /// A null array becomes a one-element array; otherwise the array is reallocated one element
        /// larger and the new pair goes last.
        /// </summary>
        public void AddFrame(ref FileFramePair[] ffpArray, FileFramePair ffpNew)
        {
            if (ffpArray == null)
                ffpArray = new FileFramePair[1];
            else
                Array.Resize(ref ffpArray, ffpArray.Length + 1);

            ffpArray[ffpArray.Length - 1] = ffpNew;
        }

		/// <summary>
		/// SelectFunction returns one flag per frame, and a flag's index becomes the pair's Frame.
		/// For example, {false, true, true} yields frames 1 and 2. A null result or all-false flags
		/// return null rather than an empty array.
		/// </summary>
		public FileFramePair[] SelectMatchingFrames(Func<string, bool[]> SelectFunction,  string FileName)
		{
			bool[] checkArray = SelectFunction(FileName);
			FileFramePair[] ffpRetVal = null;

			if (checkArray != null)
			{
				for (int I = 0; I < checkArray.Length; I++)
				{
					if (checkArray[I])
					{
						AddFrame(ref ffpRetVal, new FileFramePair(FileName, I));
					}
				}
			}
			return ffpRetVal;
		}
    }
}
