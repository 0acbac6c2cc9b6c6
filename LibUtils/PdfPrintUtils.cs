using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfDocument = UglyToad.PdfPig.PdfDocument;
using UglyToad.PdfPig.Content;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   Reading text from PDF pages and laying pages together.
    ///   Every scan rectangle (a template's AddressBox, a drop config's SplitRect) is in PDF points
    ///   (1/72 inch) with its origin at the top left corner of the page and y growing downwards;
    ///   an empty rectangle means the whole page.
    /// </summary>
    public static class PdfPrintUtils
    {
        /// <summary>
        ///   True when the key stands in the page's text inside the rectangle.
        /// </summary>
        public static bool FindInPage(string _sKey, PdfReader _reader, int _Page, System.Drawing.Rectangle _rcScan)
        {
            return ScanTextRectangle(_reader, _Page, _rcScan, true).Contains(_sKey);
        }

        /// <summary>
        ///   The words whose centres lie inside the rectangle, in reading order: one line of text a
        ///   line, or all on one line with _bSingleLine.
        /// </summary>
        public static string ScanTextRectangle(PdfReader _reader, int _Page, System.Drawing.Rectangle _rcScan, bool _bSingleLine)
        {
            List<List<Word>> lines = new List<List<Word>>();
            using (PdfDocument pdf = PdfDocument.Open(ReadAllBytes(_reader)))
            {
                Page page = pdf.GetPage(_Page);
                IEnumerable<Word> words = page.GetWords().Where(w => IsInside(w, page.Height, _rcScan))
                    .OrderByDescending(w => w.BoundingBox.Bottom).ThenBy(w => w.BoundingBox.Left);
                foreach (Word w in words)
                {
                    List<Word> line = lines.LastOrDefault();
                    if (line == null || Math.Abs(line[0].BoundingBox.Bottom - w.BoundingBox.Bottom) > w.BoundingBox.Height / 2)
                    {
                        lines.Add(line = new List<Word>());
                    }
                    line.Add(w);
                }
            }
            IEnumerable<string> asLines = lines.Select(l => string.Join(" ", l.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text)));
            return string.Join(_bSingleLine ? " " : "\n", asLines);
        }

        /// <summary>
        ///   One address line a line, each trimmed, with no empty lines.
        /// </summary>
        public static string CleanExtractedAddressString(string _sAddress)
        {
            IEnumerable<string> asLines = (_sAddress ?? "").Split('\r', '\n').Select(s => s.Trim()).Where(s => s.Length > 0);
            return string.Join(Environment.NewLine, asLines);
        }

        /// <summary>
        ///   Writes page _Page of the PDF alone to _sOutFile, laid over the background's form when it
        ///   has one, and scaled to _OutPaperSize when that is given. The front sheet goes under
        ///   page 1 and the continuation sheet under the pages after it; printed on both sides (not
        ///   _bSimplex) an even page is the back of a sheet and gets no form.
        /// </summary>
        public static void MergeSinglePageWithBackground(string _sOutFile, string _sPdfFileName, int _Page, FenveviaBackgroundInfo _BGI, bool _bSimplex, FenveviaPaperInfo _OutPaperSize)
        {
            string sForm = "";
            if (_BGI != null && (_bSimplex || _Page.IsOdd()))
            {
                sForm = _Page == 1 ? _BGI.FrontSheet : _BGI.ContinuationSheet;
            }
            PdfReader reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(_sPdfFileName, true);
            PdfReader formReader = sForm.NotEmpty() ? new PdfReader(Convert.FromBase64String(sForm)) : null;
            try
            {
                Rectangle rcPage = reader.GetPageSize(_Page);
                Rectangle rcOut = _OutPaperSize != null ? new Rectangle(_OutPaperSize.Width, _OutPaperSize.Height) : rcPage;
                Document doc = new Document(rcOut, 0, 0, 0, 0);
                using (FileStream fs = new FileStream(_sOutFile, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                    doc.Open();
                    if (formReader != null)
                    {
                        AddPageScaled(writer, formReader, 1, rcOut);
                    }
                    AddPageScaled(writer, reader, _Page, rcOut);
                    doc.Close();
                }
            }
            finally
            {
                reader.Close();
                if (formReader != null)
                {
                    formReader.Close();
                }
            }
        }

        /// <summary>
        ///   Writes the pages of the files one after the other to _sOutFile. Each file after the
        ///   first starts on a page whose number is one more than a multiple of _StartMultiple,
        ///   blank pages filling the gap. Returns the number of pages written.
        /// </summary>
        internal static int JoinFiles(string _sOutFile, string[] _asFiles, int _StartMultiple)
        {
            List<PdfReader> readers = new List<PdfReader>();
            int iPages = 0;
            try
            {
                foreach (string sFile in _asFiles)
                {
                    readers.Add(Utils.CreatePdfReaderFromRandomAccessFileOrArray(sFile, true));
                }
                Document doc = new Document(readers[0].GetPageSize(1), 0, 0, 0, 0);
                using (FileStream fs = new FileStream(_sOutFile, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                    doc.Open();
                    foreach (PdfReader reader in readers)
                    {
                        while (iPages > 0 && iPages % _StartMultiple != 0)
                        {
                            doc.NewPage();
                            writer.PageEmpty = false;
                            iPages++;
                        }
                        for (int i = 1; i <= reader.NumberOfPages; i++)
                        {
                            doc.SetPageSize(reader.GetPageSize(i));
                            doc.NewPage();
                            writer.DirectContent.AddTemplate(writer.GetImportedPage(reader, i), 0, 0);
                            iPages++;
                        }
                    }
                    doc.Close();
                }
            }
            finally
            {
                readers.ForEach(r => r.Close());
            }
            return iPages;
        }

        private static void AddPageScaled(PdfWriter _writer, PdfReader _reader, int _Page, Rectangle _rcOut)
        {
            Rectangle rcPage = _reader.GetPageSize(_Page);
            _writer.DirectContent.AddTemplate(_writer.GetImportedPage(_reader, _Page),
                _rcOut.Width / rcPage.Width, 0, 0, _rcOut.Height / rcPage.Height, 0, 0);
        }

        private static bool IsInside(Word _w, double _PageHeight, System.Drawing.Rectangle _rc)
        {
            if (_rc.IsEmpty)
            {
                return true;
            }
            double x = _w.BoundingBox.Centroid.X;
            double y = _PageHeight - _w.BoundingBox.Centroid.Y;
            return x >= _rc.Left && x <= _rc.Right && y >= _rc.Top && y <= _rc.Bottom;
        }

        private static byte[] ReadAllBytes(PdfReader _reader)
        {
            RandomAccessFileOrArray raf = new RandomAccessFileOrArray(_reader.SafeFile);
            try
            {
                raf.ReOpen();
                byte[] ab = new byte[raf.Length];
                raf.ReadFully(ab);
                return ab;
            }
            finally
            {
                raf.Close();
            }
        }
    }
}
