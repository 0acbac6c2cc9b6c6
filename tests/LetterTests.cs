/*
 * Exercises the letter PDF handling: background splitting by page count and by keyword, extracting
 * a split into its own file, and reading an address from a template's address box. Each splitter
 * is constructed and left to run. Its progress callback adds to a list under a lock, because it is
 * called from another thread. Its completion callback hands back the splits and sets a
 * ManualResetEvent, and the test waits on that event for up to 30 seconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using Raldator.LibUtils;
using Xunit;

namespace Raldator.ClientLibUtils.Tests
{
    public class LetterTests
    {
        [Fact]
        public void SplitterByPageCountReportsProgressAndHandsBackTheSplits()
        {
            var letter = new FenveviaClientLetterInfo(TestFiles.MakePdf("p1", "p2", "p3", "p4", "p5"));
            var progress = new List<int>();
            FenveviaClientSplitLetterInfo[] splits = null;
            var done = new ManualResetEvent(false);
            new FenveviaBackgroundSplitter(letter, 2, n => { lock (progress) progress.Add(n); }, a => { splits = a; done.Set(); });
            Assert.True(done.WaitOne(30000));
            // Five pages split by 2 give splits starting at pages 1, 3 and 5, with 2, 2 and 1
            // pages. The short final split is kept rather than dropped.
            Assert.Equal(new[] { 1, 3, 5 }, Array.ConvertAll(splits, s => s.StartPage));
            Assert.Equal(new[] { 2, 2, 1 }, Array.ConvertAll(splits, s => s.Pages));
            // The third split is named 000003: its one-based number padded to six digits.
            Assert.Equal("000003", splits[2].Name);
            // The short wait lets any progress callback still in flight land before the list is
            // read.
            Thread.Sleep(200);
            lock (progress) Assert.Contains(2, progress);

            // A file that cannot be read is an error, not an empty split.
            Assert.ThrowsAny<Exception>(() => new FenveviaClientLetterInfo(TestFiles.NewPath()).SplitPdfByPageCount(2));
        }

        [Fact]
        public void SplitterByKeywordStartsALetterWhereTheKeyStandsInsideTheRectangle()
        {
            // The key is at the top of pages 1, 3 and 5; on page 4 it stands lower, outside the rectangle.
            string sPdf = TestFiles.MakePdf(iTextSharp.text.PageSize.A4,
                new object[] { "INVOICE", 50, 60 }, new object[] { "more", 50, 60 },
                new object[] { "INVOICE", 50, 60 }, new object[] { "INVOICE", 50, 500 },
                new object[] { "x", 50, 60, "INVOICE", 300, 60 });
            var letter = new FenveviaClientLetterInfo(sPdf);
            var progress = new List<int>();
            FenveviaClientSplitLetterInfo[] splits = null;
            var done = new ManualResetEvent(false);
            new FenveviaBackgroundSplitter(letter, "INVOICE", new Rectangle(40, 40, 200, 40), n => { lock (progress) progress.Add(n); }, a => { splits = a; done.Set(); });
            Assert.True(done.WaitOne(30000));
            // The rectangle covers x 40 to 240 and y 40 to 80. Only pages 1 and 3 have the key
            // inside it: page 4's key is at y 500 and page 5's key is at x 300. So the splits
            // start at pages 1 and 3, and the second one runs to the end with 3 pages.
            Assert.Equal(new[] { 1, 3 }, Array.ConvertAll(splits, s => s.StartPage));
            Assert.Equal(new[] { 2, 3 }, Array.ConvertAll(splits, s => s.Pages));
            Thread.Sleep(200);
            lock (progress) Assert.Contains(1, progress);

            // The split's pages are copied to a new PDF. Its page 1 is the original page 3, and
            // its page 3 is the original page 5, whose two words read "x INVOICE".
            FenveviaClientLetterInfo extracted = splits[1].ExtractLetterInfo();
            Assert.Equal(3, TestFiles.PageCount(extracted.PdfFileName));
            Assert.Equal("INVOICE", TestFiles.PageText(extracted.PdfFileName, 1));
            Assert.Equal("x INVOICE", TestFiles.PageText(extracted.PdfFileName, 3));

            // A copy that fails partway (the letter has no page 6) leaves no file behind for the next call.
            var beyond = new FenveviaClientSplitLetterInfo(sPdf, "000009", 5, 2, splits[1].Paper);
            // Pages 5 and 6 of a five-page letter: the copy fails and gives null, and the repeated
            // call must give null as well.
            Assert.Null(beyond.ExtractLetterInfo());
            Assert.Null(beyond.ExtractLetterInfo());
            Assert.False(File.Exists(sPdf + "_split000009.pdf"));

            // A 300 by 300 page fits no supported paper, and the keyword split reports that as an
            // exception.
            Assert.Throws<FenveviaUnsupportedPaperException>(() => new FenveviaClientLetterInfo(TestFiles.MakePdf(new iTextSharp.text.Rectangle(300, 300), new object[0])).SplitPdfByKeyword("INVOICE", Rectangle.Empty));
        }

        [Fact]
        public void AddressIsReadFromTheTemplatesAddressBox()
        {
            string sPdf = TestFiles.MakePdf(iTextSharp.text.PageSize.A4, new object[] {
                "Mr A Smith", 60, 140, "1 High Street", 60, 155, "Townsville", 60, 170, "Dear Sir", 60, 300 });
            var letter = new FenveviaClientLetterInfo(sPdf);
            // The seventh argument is the address box written as "x,y,width,height", here
            // 50,120,250,80.
            var template = new FenveviaClientTemplateInfo("T", "1", 0, "", "C5", "", "50,120,250,80", "5", "0");
            letter.LoadAddress(template);
            // The lines at y 140, 155 and 170 fall inside the box's 120 to 200 band and are joined
            // with newlines. The text at y 300 is left out.
            Assert.Equal("Mr A Smith" + Environment.NewLine + "1 High Street" + Environment.NewLine + "Townsville", letter.Address.Address);
            Assert.True(letter.IsFoundOnFirstPage("High", new Rectangle(50, 120, 250, 80)));
            Assert.False(letter.IsFoundOnFirstPage("Dear", new Rectangle(50, 120, 250, 80)));
            // An empty rectangle searches the whole first page.
            Assert.True(letter.IsFoundOnFirstPage("Dear", Rectangle.Empty));
        }
    }
}
