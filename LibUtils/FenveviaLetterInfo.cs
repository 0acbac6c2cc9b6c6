using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Raldator.LibUtils
{
    [Serializable]
    public class FenveviaPaperInfo
    {
        public enum PaperSize
        {
            A4,
            A3,
            A5,
            Letter,
            Legal,
        }

        // Width and height in points, by PaperSize.
        private static readonly float[,] s_aSizes = { { 595, 842 }, { 842, 1191 }, { 420, 595 }, { 612, 792 }, { 612, 1008 } };

        public FenveviaPaperInfo(PaperSize _Size)
        {
            Size = _Size;
        }

        /// <summary>
        ///   The paper of a page, either way round, to within 3 points.
        /// </summary>
        /// <exception cref="FenveviaUnsupportedPaperException">No known paper has that size.</exception>
        public FenveviaPaperInfo(Rectangle _rcPage)
        {
            float fShort = Math.Min(_rcPage.Width, _rcPage.Height);
            float fLong = Math.Max(_rcPage.Width, _rcPage.Height);
            foreach (PaperSize size in Enum.GetValues(typeof(PaperSize)))
            {
                if (Math.Abs(s_aSizes[(int)size, 0] - fShort) <= 3 && Math.Abs(s_aSizes[(int)size, 1] - fLong) <= 3)
                {
                    Size = size;
                    return;
                }
            }
            throw new FenveviaUnsupportedPaperException(string.Format("Unsupported paper size {0} x {1} points", _rcPage.Width, _rcPage.Height));
        }

        public PaperSize Size { get; private set; }

        public float Width
        {
            get { return s_aSizes[(int)Size, 0]; }
        }

        public float Height
        {
            get { return s_aSizes[(int)Size, 1]; }
        }
    }

    public class FenveviaLetterInfo
    {
        protected bool m_bDetailsLoaded;
        private int m_Pages;
        private FenveviaPaperInfo m_Paper;

        public FenveviaLetterInfo(string _sPdfFileName, int _OrganisationID)
        {
            PdfFileName = _sPdfFileName;
            OrganisationID = _OrganisationID;
            Name = "";
            SubmitCode = "";
            CachePath = Path.GetTempPath();
        }

        public FenveviaLetterInfo(long _LetterID, int _OrganisationID)
            : this((string)null, _OrganisationID)
        {
            LetterID = _LetterID;
            m_bDetailsLoaded = true;
        }

        public long LetterID { get; protected set; }
        public int OrganisationID { get; protected set; }
        public string Name { get; set; }
        public string PdfFileName { get; protected set; }
        public string CachePath { get; set; }
        public DbaseUtils.LetterTypes Type { get; set; }
        public FenveviaAddressInfo Address { get; set; }
        public string SubmitCode { get; set; }
        public int Supplements { get; set; }
        public long CombineHash { get; set; }
        public DbaseUtils.LetterReturnCodes ReturnCode { get; set; }

        /// <summary>
        ///   Read from the PDF on first use unless the details were given.
        /// </summary>
        public int Pages
        {
            get { LoadDetails(); return m_Pages; }
            set { m_Pages = value; }
        }

        /// <summary>
        ///   The paper of the first page, read from the PDF on first use unless the details were given.
        /// </summary>
        public FenveviaPaperInfo Paper
        {
            get { LoadDetails(); return m_Paper; }
            set { m_Paper = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}]", Name, PdfFileName);
        }

        /// <summary>
        ///   A copy of this letter; with _bCopyFile its PDF is copied to a new temporary file that
        ///   the copy names, so nothing done to the copy's file touches this letter's.
        /// </summary>
        public FenveviaLetterInfo DeepCopy(bool _bCopyFile)
        {
            FenveviaLetterInfo copy = (FenveviaLetterInfo)MemberwiseClone();
            if (_bCopyFile && File.Exists(PdfFileName))
            {
                copy.PdfFileName = Utils.GetLocalTempFileName(".pdf");
                File.Copy(PdfFileName, copy.PdfFileName);
            }
            return copy;
        }

        /// <summary>
        ///   Checks that every page is of the given paper (A4 when null).
        /// </summary>
        /// <exception cref="FenveviaUnsupportedPaperException">A page is of no known paper size.</exception>
        /// <exception cref="FenveviaDifferentPaperException">A page is of another paper size.</exception>
        public void CheckAllPageSizes(FenveviaPaperInfo _Paper)
        {
            FenveviaPaperInfo.PaperSize expected = _Paper != null ? _Paper.Size : FenveviaPaperInfo.PaperSize.A4;
            PdfReader reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(PdfFileName, true);
            try
            {
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    FenveviaPaperInfo PI = new FenveviaPaperInfo(reader.GetPageSize(i));
                    if (PI.Size != expected)
                    {
                        throw new FenveviaDifferentPaperException(string.Format("Page {0} is {1}, not {2}", i, PI.Size, expected));
                    }
                }
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        ///   Appends the attachments' pages to this letter's PDF file and counts them in Pages.
        ///   With _bQuad (PostingFlags.AttachPagesInQuadPaperPost) each attachment starts on a new
        ///   quad sheet, a sheet folded to give four pages: blank pages pad what comes before it to
        ///   a multiple of four.
        /// </summary>
        public void AppendAttachmentsToFile(FenveviaLetterInfo[] _aAttachments, bool _bQuad)
        {
            string[] asFiles = new string[_aAttachments.Length + 1];
            asFiles[0] = PdfFileName;
            for (int i = 0; i < _aAttachments.Length; i++)
            {
                asFiles[i + 1] = _aAttachments[i].PdfFileName;
            }
            string sTmpFile = Utils.GetLocalTempFileName(".pdf");
            int iPages = PdfPrintUtils.JoinFiles(sTmpFile, asFiles, _bQuad ? 4 : 1);
            Utils.FileForceMove(sTmpFile, PdfFileName);
            Pages = iPages;
        }

        private void LoadDetails()
        {
            if (!m_bDetailsLoaded && File.Exists(PdfFileName))
            {
                m_bDetailsLoaded = true;
                PdfReader reader = Utils.CreatePdfReaderFromRandomAccessFileOrArray(PdfFileName, true);
                try
                {
                    m_Pages = reader.NumberOfPages;
                    m_Paper = new FenveviaPaperInfo(reader.GetPageSize(1));
                }
                finally
                {
                    reader.Close();
                }
            }
        }
    }
}
