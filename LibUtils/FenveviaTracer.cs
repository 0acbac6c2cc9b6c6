using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   The trace log, written through System.Diagnostics.Trace to whatever listeners the program
    ///   sets. A message that starts with "(", as "()" or "(arg=...)", gets the calling method's name
    ///   in front of it.
    /// </summary>
    public static class FenveviaTracer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Trace(string _sFormat, params object[] _aArgs)
        {
            Write("T", string.Format(_sFormat, _aArgs));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(Exception _ex)
        {
            Write("E", "() - " + _ex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string _sMessage)
        {
            Write("E", _sMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string _sFormat, params object[] _aArgs)
        {
            Write("E", string.Format(_sFormat, _aArgs));
        }

        /// <summary>
        ///   Starts the file anew when _bForce is set or when it does not exist yet.
        /// </summary>
        public static void CheckForNewFile(string _sFilename, bool _bForce)
        {
            if (_bForce || !File.Exists(_sFilename))
            {
                string sFolder = Path.GetDirectoryName(Path.GetFullPath(_sFilename));
                Directory.CreateDirectory(sFolder);
                File.WriteAllText(_sFilename, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write(string _sType, string _sMessage)
        {
            // Frame 0 is this method, 1 the public call, 2 its caller.
            System.Reflection.MethodBase caller = new StackFrame(2).GetMethod();
            string sCaller = caller == null ? "" : (caller.DeclaringType == null ? "" : caller.DeclaringType.Name + ".") + caller.Name;
            if (_sMessage.StartsWith("("))
            {
                _sMessage = sCaller + _sMessage;
            }
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToUniString() + " " + _sType + " " + _sMessage);
        }
    }
}
