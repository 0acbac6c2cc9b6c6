// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary), which does not exist
// outside Windows. Only what ClientUtils.CreateShortcut calls: Save writes the shortcut as plain
// text "key=value" lines at its path, and a failure to write comes out as a COMException.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class IWshShell_Class
    {
        public object CreateShortcut(string _sPathLink)
        {
            return new WshShortcut(_sPathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string m_sPath;

            public WshShortcut(string _sPath)
            {
                m_sPath = _sPath;
            }

            public string TargetPath { get; set; }
            public string Arguments { get; set; }
            public int WindowStyle { get; set; }
            public string WorkingDirectory { get; set; }

            public void Save()
            {
                try
                {
                    File.WriteAllLines(m_sPath, new string[] {
                        "TargetPath=" + TargetPath,
                        "Arguments=" + Arguments,
                        "WindowStyle=" + WindowStyle,
                        "WorkingDirectory=" + WorkingDirectory });
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
                {
                    throw new COMException(ex.Message, ex.HResult);
                }
            }
        }
    }
}
