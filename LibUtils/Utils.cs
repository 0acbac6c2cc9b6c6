using System;
using System.IO;
using iTextSharp.text.pdf;

namespace Raldator.LibUtils
{
    public static class Utils
    {
        public static string GetUniqueFileName(string _sExtn)
        {
            return Guid.NewGuid().ToString("N") + _sExtn;
        }

        public static string GetLocalTempFileName(string _sExtn)
        {
            return Path.Combine(Path.GetTempPath(), GetUniqueFileName(_sExtn));
        }

        /// <summary>
        ///   Moves a file, replacing any file already at the destination.
        /// </summary>
        public static void FileForceMove(string _sFrom, string _sTo)
        {
            File.Delete(_sTo);
            File.Move(_sFrom, _sTo);
        }

        /// <summary>
        ///   A reader that reads the PDF's parts when they are needed. With _bForceRead the whole
        ///   file is read into memory first, so the file itself is free while the reader is open.
        /// </summary>
        public static PdfReader CreatePdfReaderFromRandomAccessFileOrArray(string _sPdfFileName, bool _bForceRead)
        {
            return new PdfReader(new RandomAccessFileOrArray(_sPdfFileName, _bForceRead), null);
        }
    }
}
