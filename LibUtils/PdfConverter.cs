using System;
using System.Diagnostics;
using System.IO;

namespace Raldator.LibUtils
{
    public static class PdfConverter
    {
        /// <summary>
        ///   Renders every page of the PDF to a JPEG through Ghostscript, in colour or grey, at the
        ///   given dpi, as "&lt;folder&gt;\&lt;pdf name&gt;&lt;separator&gt;0001.jpg" and on.
        ///   Returns the first page's file.
        /// </summary>
        public static string CreateImageFilesFromPdf(string _sPdfFileName, string _sOutFolder, string _sSeparator, bool _bColour, int _Dpi)
        {
            Directory.CreateDirectory(_sOutFolder);
            string sBase = Path.Combine(_sOutFolder, Path.GetFileNameWithoutExtension(_sPdfFileName) + _sSeparator);
            ProcessStartInfo psi = new ProcessStartInfo("gs", string.Format(
                "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE={0} -r{1} \"-sOutputFile={2}%04d.jpg\" \"{3}\"",
                _bColour ? "jpeg" : "jpeggray", _Dpi, sBase, _sPdfFileName));
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            using (Process gs = Process.Start(psi))
            {
                string sErrors = gs.StandardError.ReadToEnd();
                gs.WaitForExit();
                if (gs.ExitCode != 0)
                {
                    throw new IOException("Ghostscript failed on " + _sPdfFileName + ": " + sErrors);
                }
            }
            return sBase + "0001.jpg";
        }
    }
}
