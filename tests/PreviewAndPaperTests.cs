/*
 * Covers page previews, merging one page with a background's printed form, page-size checks
 * against a template's paper, deep copies, and appending attachments. Background builds a
 * background element whose front and continuation sheets are base64-encoded one-page PDFs with
 * distinct text, so a merged page's text shows which sheet was placed under it. JpegComponents
 * reads a JPEG's component count so that a one-component preview can be told from a
 * three-component one.
 */
using System;
using System.IO;
using System.Xml;
using iTextSharp.text;
using Raldator.LibUtils;
using Xunit;

namespace Raldator.ClientLibUtils.Tests
{
    public class PreviewAndPaperTests
    {
        private static FenveviaClientBackgroundInfo Background()
        {
            var xDoc = new XmlDocument();
            xDoc.LoadXml(string.Format("<background name='Head'><FrontSheet>{0}</FrontSheet><ContinuationSheet>{1}</ContinuationSheet></background>",
                Convert.ToBase64String(File.ReadAllBytes(TestFiles.MakePdf("FRONTFORM"))),
                Convert.ToBase64String(File.ReadAllBytes(TestFiles.MakePdf(PageSize.A4, new object[] { "NEXTFORM", 100, 700 })))));
            return new FenveviaClientBackgroundInfo(xDoc.DocumentElement, 0);
        }

        /// <summary>
        /// Scans for a baseline (C0) or progressive (C2) start-of-frame marker. After the two
        /// marker bytes come a two-byte length, one precision byte, and two bytes each for height
        /// and width, so the component count is 9 bytes past the marker. The result is 0 when no
        /// frame marker is found.
        /// </summary>
        private static int JpegComponents(string _sFile)
        {
            byte[] ab = File.ReadAllBytes(_sFile);
            Assert.True(ab[0] == 0xFF && ab[1] == 0xD8);
            for (int i = 2; i + 9 < ab.Length; i++)
            {
                if (ab[i] == 0xFF && (ab[i + 1] == 0xC0 || ab[i + 1] == 0xC2))
                {
                    return ab[i + 9];
                }
            }
            return 0;
        }

        [Fact]
        public void PreviewIsAJpegOfThePageOverTheBackgroundsForm()
        {
            var letter = new FenveviaClientLetterInfo(TestFiles.MakePdf(PageSize.A4,
                new object[] { "page one", 100, 300 }, new object[] { "page two", 100, 300 }, new object[] { "page three", 100, 300 }));
            FenveviaClientBackgroundInfo bgi = Background();

            // With flags (true, false), page 1 over the background gives a one-component JPEG, at
            // the same path that GetPreviewImageFileName computes for those arguments. With no
            // background and flags (false, true), page 2 gives three components.
            string sJpeg = letter.CreatePreviewImageFile(bgi, 1, true, false);
            Assert.Equal(letter.GetPreviewImageFileName(bgi, 1, true, false), sJpeg);
            Assert.Equal(1, JpegComponents(sJpeg));
            Assert.Equal(3, JpegComponents(letter.CreatePreviewImageFile(null, 2, false, true)));

            string sOut = TestFiles.NewPath();
            // The front sheet goes under page 1. The Letter paper argument sets the page size of
            // the output, as reading the output back shows.
            PdfPrintUtils.MergeSinglePageWithBackground(sOut, letter.PdfFileName, 1, bgi, false, new FenveviaPaperInfo(FenveviaPaperInfo.PaperSize.Letter));
            Assert.Equal("FRONTFORM page one", TestFiles.PageText(sOut, 1));
            Assert.Equal(FenveviaPaperInfo.PaperSize.Letter, new FenveviaClientLetterInfo(sOut).Paper.Size);
            // Page 3 gets the continuation sheet.
            PdfPrintUtils.MergeSinglePageWithBackground(sOut, letter.PdfFileName, 3, bgi, false, null);
            Assert.Equal("page three NEXTFORM", TestFiles.PageText(sOut, 1));
            // Printed on both sides, page 2 is the back of the first sheet.
            PdfPrintUtils.MergeSinglePageWithBackground(sOut, letter.PdfFileName, 2, bgi, false, null);
            Assert.Equal("page two", TestFiles.PageText(sOut, 1));
            // With the fifth argument true, page 2 also gets the continuation sheet.
            PdfPrintUtils.MergeSinglePageWithBackground(sOut, letter.PdfFileName, 2, bgi, true, null);
            Assert.Equal("page two NEXTFORM", TestFiles.PageText(sOut, 1));
        }

        [Fact]
        public void PageSizesAreCheckedAgainstTheTemplatesPaper()
        {
            var a4 = new FenveviaClientLetterInfo(TestFiles.MakePdf("a"));
            var template = new FenveviaClientTemplateInfo("T", "1", 0, "", "C5", "", "0,0,0,0", "5", "0");
            // An A4 letter passes both against the template's paper and when null is given.
            a4.CheckAllPageSizes(template.Paper);
            a4.CheckAllPageSizes(null);
            // With null paper, a 612 by 792 page is rejected as a different paper. A 300 by 300
            // page is unsupported outright, whether it is checked or split.
            Assert.Throws<FenveviaDifferentPaperException>(() => new FenveviaClientLetterInfo(TestFiles.MakePdf(new Rectangle(612, 792), new object[0])).CheckAllPageSizes(null));
            Assert.Throws<FenveviaUnsupportedPaperException>(() => new FenveviaClientLetterInfo(TestFiles.MakePdf(new Rectangle(300, 300), new object[0])).CheckAllPageSizes(template.Paper));
            Assert.Throws<FenveviaUnsupportedPaperException>(() => new FenveviaClientLetterInfo(TestFiles.MakePdf(new Rectangle(300, 300), new object[0])).SplitPdfByPageCount(1));
        }

        [Fact]
        public void AttachmentsAreAppendedAndQuadStartsEachOnANewSheetOfFour()
        {
            var letter = new FenveviaClientLetterInfo(TestFiles.MakePdf("letter"));
            var attachment = new FenveviaClientLetterInfo(TestFiles.MakePdf("att1", "att2"));
            // DeepCopy(true) gives the copy its own PDF file, so appending to the copy leaves the
            // original's single page untouched.
            var copy = (FenveviaClientLetterInfo)letter.DeepCopy(true);
            Assert.NotEqual(letter.PdfFileName, copy.PdfFileName);

            copy.AppendAttachmentsToFile(new[] { attachment }, false);
            Assert.Equal(3, copy.Pages);
            Assert.Equal("att1", TestFiles.PageText(copy.PdfFileName, 2));
            Assert.Equal(1, TestFiles.PageCount(letter.PdfFileName));

            // With quad set, each attachment starts on a new sheet of four. The one-page letter is
            // padded with blanks to 4 pages, so page 4 is blank. The first two-page attachment
            // fills pages 5 and 6 and is padded to 8. The second attachment fills pages 9 and 10
            // without padding, giving 10 pages.
            letter.AppendAttachmentsToFile(new[] { attachment, attachment }, true);
            Assert.Equal(10, TestFiles.PageCount(letter.PdfFileName));
            Assert.Equal(10, letter.Pages);
            Assert.Equal("", TestFiles.PageText(letter.PdfFileName, 4));
            Assert.Equal("att1", TestFiles.PageText(letter.PdfFileName, 5));
            Assert.Equal("att1", TestFiles.PageText(letter.PdfFileName, 9));
        }
    }
}
