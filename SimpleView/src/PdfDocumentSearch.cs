/*
 * Searches a PDF stream page by page for literal text or a regular-expression match, resuming
 * after the previous hit and wrapping from the last page back to page 0. Each FindNext call
 * reports at most one hit through the caller's callback. The search position and the per-page and
 * total hit counts live in the instance fields, so repeated calls walk through the hits in order.
 * ResetSearch moves the starting point without clearing the counts.
 */
using Atalasoft.Pdf.TextExtract;
using Atalasoft.Imaging;
using System.Text.RegularExpressions;

namespace Simple.View
{
    public class PdfDocumentSearch
    {
        /// <summary>
        /// Zero-based page index, as passed to GetPage, of the last hit or of the requested start;
        /// a lap of the scan ends when it returns to this page.
        /// </summary>
        public int currentFindPage = -1;
        /// <summary>
        /// Hits counted on the page now being scanned; the count is added to totalAnnoCount
        /// whenever the scan leaves that page.
        /// </summary>
        public int pageAnnoCount;
        public int totalAnnoCount;
        public int ProcessedFiles;
        private string _currentFile = string.Empty;
        public string currentFile
        {
            get { return _currentFile; }
            set { _currentFile = value; }
        }
        /// <summary>
        /// Character offset where the next search on the current page begins; it is set just past
        /// the last hit and reset to 0 on every page change.
        /// </summary>
        private int _currentFindPos;
        /// <summary>
        /// Number of distinct pages on which a hit has been reported.
        /// </summary>
        public int totalFindPages;

        /// <summary>
        /// FindNext passes the zero-based page number plus the hit's start index and length, and
        /// calls it once more with a null page and page number -2 to signal that no further hits
        /// remain.
        /// </summary>
        public delegate void FindTextHandler(PdfTextPage pdfPage, int pageNum, int charIndex, int len, AtalaFileStream fileStream);

        public PdfDocumentSearch(int startPage)
        {
            currentFindPage = startPage;
        }

        public void ResetSearch(int startPage)
        {
            _currentFindPos = 0;
            currentFindPage = startPage;
        }

        /// <summary>
        /// Returns the text of the first match at or after StartPos, or an empty string when
        /// nothing matches; FindNext then searches for that text literally.
        /// </summary>
        public string NextRegexMatch(PdfTextPage cPage, string SearchString, int StartPos = 0)
        {
            string sPage = cPage.GetText(0, cPage.CharCount).Substring(StartPos);

            Regex oReg = new Regex(SearchString);
            return oReg.Match(sPage).ToString();
        }

        /// <summary>
        /// Returns the matched text, or an empty string once a full lap finds nothing, or with
        /// StopOnLastPage when the next hit lies before the point this call started from.
        /// </summary>
        public string FindNext(AtalaFileStream stream, string findText, bool matchCase, bool wholeWord, FindTextHandler onFindText, bool StopOnLastPage = false, bool UseRegEx = false)
        {
            bool foundIt = false, bFound = false, searchComplete = false;
            string sFindText = findText;
            string sResult = string.Empty;
            
            using (PdfTextDocument pdfDoc = new PdfTextDocument(stream))
            {
                    // The scan moves tempPageNum so that currentFindPage keeps marking where the
                    // lap began; startFindPos is kept to detect a wrap.
                    int tempPageNum = currentFindPage;
                    int startFindPos = _currentFindPos;

                    while (!foundIt)
                    {
                        PdfTextPage pdfPage = pdfDoc.GetPage(tempPageNum);
                        if (pdfPage.CharCount > 0)
                        {
                            if (UseRegEx)
                            {
                                // An empty regex result means this page has no further match from
                                // the current position.
                                sFindText = NextRegexMatch(pdfPage, findText, _currentFindPos);
                            }
                            if (string.IsNullOrEmpty(sFindText))
                            {
                                if (searchComplete)
                                    break;
                                totalAnnoCount = totalAnnoCount + pageAnnoCount;
                                pageAnnoCount = 0;
                                // The modulo wraps the last page to page 0: with 5 pages, page 4
                                // is followed by page 0.
                                tempPageNum = (tempPageNum + 1) % pdfDoc.PageCount;
                                _currentFindPos = 0;
                                if (tempPageNum == currentFindPage)
                                {
                                    searchComplete = true;
                                }
                            }
                            else
                            {
                                // The search starts at _currentFindPos, so hits already reported
                                // on this page are skipped.
                                using (PdfSearchResults results = pdfPage.Search(_currentFindPos, sFindText, matchCase, wholeWord))
                                {
                                    results.FindNext();
                                    if (results.HasResults)
                                    {
                                        bFound = true;
                                        sResult = sFindText;
                                        if (StopOnLastPage)
                                        {
                                            // A hit before the page and position this call started
                                            // from means the search has wrapped back, so the hit is
                                            // not reported again, the hit count is closed off and
                                            // the loop ends.
                                            if (currentFindPage > tempPageNum || (currentFindPage == tempPageNum && startFindPos >= results.StartIndex + 1))
                                            {
                                                totalAnnoCount = totalAnnoCount + pageAnnoCount;
                                                foundIt = false;
                                                searchComplete = true;
                                                break;
                                            }
                                        }
                                        // The callback runs before the counters and position are
                                        // updated.
                                        onFindText(pdfPage, tempPageNum, results.StartIndex, results.CharCount, stream);
                                        foundIt = true;
                                        // A hit on a new page counts that page, adds the previous
                                        // page's count to the total and restarts the page count at
                                        // 1.
                                        if (currentFindPage != tempPageNum)
                                        {
                                            totalFindPages++;
                                            totalAnnoCount = totalAnnoCount + pageAnnoCount;
                                            pageAnnoCount = 1;
                                        }
                                        else
                                        {
                                            pageAnnoCount++;
                                            // The first hit on the starting page counts that page
                                            // once.
                                            if (totalFindPages == 0)
                                                totalFindPages++;
                                        }
                                        // For example, a hit at index 40 for a 5-character text
                                        // makes the next search start at 45.
                                        _currentFindPos = results.StartIndex + sFindText.Length;
                                        currentFindPage = tempPageNum;
                                    }
                                    else
                                    {
                                        if (searchComplete)
                                            break;
                                        totalAnnoCount = totalAnnoCount + pageAnnoCount;
                                        pageAnnoCount = 0;
                                        tempPageNum = (tempPageNum + 1) % pdfDoc.PageCount;
                                        _currentFindPos = 0;
                                        if (tempPageNum == currentFindPage)
                                        {
                                            searchComplete = true;
                                            foundIt = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Pages without text are passed over; only a completed lap ends the
                            // search here.
                            if (searchComplete)
                                break;
                            tempPageNum = (tempPageNum + 1) % pdfDoc.PageCount;
                            _currentFindPos = 0;
                            if (tempPageNum == currentFindPage)
                            {
                                searchComplete = true;
                            }
                        }
                    }

                    if (searchComplete)
                    {
                        if (StopOnLastPage)
                        { //No more found items and we only matched on the last page
                            // bFound is local, so the end signal is sent only if this call saw a
                            // hit, including one rejected as a wrap.
                            if (bFound)
                                onFindText(null, -2, 0, 0, stream);
                    }
                    }

                    // A hit seen after the lap completed is not returned.
                    if (foundIt && !searchComplete)//Found it, return the matched string
                    return sResult;
                return string.Empty;
            }
        }
    }
}
