using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Raldator.LibUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Raldator.ClientLibUtils.Tests
{
    /// <summary>
    ///   A temporary data folder for the product, and PDFs made for the tests.
    /// </summary>
    public static class TestFiles
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "clu-tests-" + Guid.NewGuid().ToString("N"));

        static TestFiles()
        {
            ProductSettings.UserDataFolder = Path.Combine(Folder, "user");
            ProductSettings.CommonDataFolder = Path.Combine(Folder, "common");
            Directory.CreateDirectory(Path.Combine(ProductSettings.UserDataFolder, "tmp"));
        }

        /// <summary>
        ///   Points the product's data folders at the temporary folder (through the static
        ///   constructor) before a test opens any config file.
        /// </summary>
        public static void Init()
        {
        }

        public static string NewPath(string _sExtn = ".pdf")
        {
            return Path.Combine(Folder, Guid.NewGuid().ToString("N") + _sExtn);
        }

        /// <summary>
        ///   A PDF of the given pages; each page is a list of (text, left, top) in points from the
        ///   page's top left corner, in Helvetica 12.
        /// </summary>
        public static string MakePdf(Rectangle _rcSize, params object[][] _aPages)
        {
            string sPath = NewPath();
            BaseFont font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED);
            Document doc = new Document(_rcSize);
            using (FileStream fs = new FileStream(sPath, FileMode.Create))
            {
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                doc.Open();
                foreach (object[] aTexts in _aPages)
                {
                    doc.NewPage();
                    writer.PageEmpty = false;
                    PdfContentByte cb = writer.DirectContent;
                    for (int i = 0; i + 2 < aTexts.Length; i += 3)
                    {
                        cb.BeginText();
                        cb.SetFontAndSize(font, 12);
                        cb.SetTextMatrix(Convert.ToSingle(aTexts[i + 1]), _rcSize.Height - Convert.ToSingle(aTexts[i + 2]));
                        cb.ShowText((string)aTexts[i]);
                        cb.EndText();
                    }
                }
                doc.Close();
            }
            return sPath;
        }

        /// <summary>
        ///   An A4 PDF with one page a text, each at 100,100.
        /// </summary>
        public static string MakePdf(params string[] _asPageTexts)
        {
            return MakePdf(PageSize.A4, Array.ConvertAll(_asPageTexts, s => new object[] { s, 100, 100 }));
        }

        public static string PageText(string _sPdf, int _Page)
        {
            PdfReader reader = new PdfReader(_sPdf);
            try
            {
                return PdfPrintUtils.ScanTextRectangle(reader, _Page, System.Drawing.Rectangle.Empty, true);
            }
            finally
            {
                reader.Close();
            }
        }

        public static int PageCount(string _sPdf)
        {
            PdfReader reader = new PdfReader(_sPdf);
            int iRet = reader.NumberOfPages;
            reader.Close();
            return iRet;
        }
    }
}
