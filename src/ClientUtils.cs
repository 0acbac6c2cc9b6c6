using Raldator.LibUtils;

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IWshRuntimeLibrary;

namespace Raldator.ClientLibUtils
{
    /// <summary>
    ///   Miscellaneous assorted client functions.
    /// </summary>
    public class ClientUtils
    {
        public static string VERSION_NUMBER = (
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." +
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." +
            System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString() );

        /// <summary>
        ///   Applies my preferred style to a form button.
        /// </summary>
        public static void StyleFlatFormButton(Button _Btn)
        {
            _Btn.FlatStyle = FlatStyle.Flat;
            _Btn.FlatAppearance.BorderColor = ProductSettings.ThemeColour;
            _Btn.FlatAppearance.BorderSize = 0;
            _Btn.BackColor = ProductSettings.ThemeColour;
            _Btn.ForeColor = ProductSettings.ControlTextColour;
            _Btn.FlatAppearance.MouseOverBackColor = ProductSettings.ControlFocusColour;
            // This call runs last because it resets the back and fore colours set above for a
            // disabled button.
            EnableFormButton(_Btn, _Btn.Enabled);
        }

        /// <summary>
        ///   Applies my preferred style to a form checkbox button.
        /// </summary>
        public static void StyleFlatFormCheckBoxButton(CheckBox _Btn)
        {
            _Btn.FlatStyle = FlatStyle.Flat;
            _Btn.FlatAppearance.BorderColor = ProductSettings.ThemeColour;
            _Btn.FlatAppearance.BorderSize = 0;
            _Btn.BackColor = ProductSettings.ThemeColour;
            _Btn.ForeColor = ProductSettings.ControlTextColour;
            _Btn.FlatAppearance.CheckedBackColor = ProductSettings.ControlFocusColour;
            EnableFormButton(_Btn, _Btn.Enabled);
        }

        /// <summary>
        ///   Causes a form button to conform to current product colours.
        /// </summary>
        /// <param name="_Btn"></param>
        /// <param name="_bEnabled"></param>
        public static void EnableFormButton(ButtonBase _Btn, bool _bEnabled)
        {
            _Btn.Enabled = _bEnabled;
            // A disabled button always shows silver with dark grey text, whatever the theme.
            _Btn.BackColor = _bEnabled ? ProductSettings.ThemeColour : System.Drawing.Color.Silver;
            _Btn.ForeColor = _bEnabled ? ProductSettings.ControlTextColour : System.Drawing.Color.DarkGray;
        }

        /// <summary>
        ///   Get a client ID string to label my uploads.
        /// </summary>
        /// <param name="_feature"></param>
        /// <returns></returns>
        public static string GetClientIDString(ProductSettings.Feature _feature)
        {
            string sDomainName = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string sHostname = System.Net.Dns.GetHostName();
            // EndsWith with an empty domain is always true, so a machine with no domain keeps its
            // bare hostname and gets no trailing dot. A host "pc1" in domain "corp.local" becomes
            // "pc1.corp.local".
            if (!sHostname.EndsWith(sDomainName))
            {
                sHostname = sHostname + "." + sDomainName;
            }
            // The ID has the form feature~vMajor.Minor.Build.Revision~host, with '~' as the
            // separator between fields.
            return ProductSettings.GetProductFeatureName(_feature) + "~v" + VERSION_NUMBER + "~" + sHostname;
        }

        /// <summary>
        ///   Returns configuration settings accessor.
        ///   Uses Feature to identify whether we use fenveviaPrintClient.config or fenveviaDropClient.config.
        /// </summary>
        /// <param name="_feature"></param>
        /// <returns></returns>
        public static FenveviaConfigSettings OpenClientConfigSettings(ProductSettings.Feature _feature, bool _bMyselfOnly = false)
        {
            // OfficeIntegration keeps its settings ("commshost") in the print client's file.
            if (_feature == ProductSettings.Feature.Print || _feature == ProductSettings.Feature.OfficeIntegration)
            {
                // The per-user copy is opened only on request. It is never used as an automatic
                // fallback when the common file is missing.
                if (_bMyselfOnly)
                {
                    // backup location, in my private area
                    return new FenveviaConfigSettings(Path.Combine(
                        ProductSettings.UserDataFolder,
                        "fenveviaPrintClient.config"));
                }
                else
                {
                    // primary location, on common area
                    return new FenveviaConfigSettings(Path.Combine(
                        ProductSettings.CommonDataFolder,
                        "config",
                        "fenveviaPrintClient.config"));
                }
            }
            else if ( _feature == ProductSettings.Feature.FtpSvr || _feature == ProductSettings.Feature.WebSvr || _feature == ProductSettings.Feature.Harvester )
            {
                return new FenveviaConfigSettings(Path.Combine(
                    ProductSettings.CommonDataFolder,
                    "config",
                    "fenveviaDropClient.config"));
            }
            else if (_feature == ProductSettings.Feature.Pdf)
            {
                // Pdf gets a settings object built from a null path rather than a null return, so
                // callers can still index it.
                return new FenveviaConfigSettings((string)null); // special handling for Pdf/Emailed
            }
            else if (_feature == ProductSettings.Feature.Word || _feature == ProductSettings.Feature.Excel)
            {
                return new FenveviaConfigSettings((string)null);
            }
            // Any feature not listed above returns null, so callers must check the result before
            // using it.
            return null;
        }

        /// <summary>
        ///   Gets a local temp filename within the user's own data directory.
        /// </summary>
        /// <param name="_sExtn"></param>
        /// <returns></returns>
        public static string GetLocalUserTempFileName(string _sExtn = ".pdf")
        {
            string sUserTempFolder = Path.Combine(ProductSettings.UserDataFolder, "tmp");
            // The folder is never created here. If it is missing, the name falls back to the
            // general temp location.
            if (Directory.Exists(sUserTempFolder))
            {
                return Path.Combine(sUserTempFolder, Utils.GetUniqueFileName(_sExtn));
            }
            return Utils.GetLocalTempFileName(_sExtn);
        }

        /// <summary>
        ///   Returns true if filename matches a Word type.
        /// </summary>
        /// <param name="_sFilename"></param>
        /// <returns></returns>
        public static bool IsWordDoc(string _sFilename)
        {
            return Path.GetExtension(_sFilename).IsOneOf(".doc", ".docx", ".rtf");
        }

        /// <summary>
        ///   Returns true if filename matches a Pdf type.
        /// </summary>
        /// <param name="_sFilename"></param>
        /// <returns></returns>
        public static bool IsPdfDoc(string _sFilename)
        {
            return Path.GetExtension(_sFilename).Is(".pdf");
        }

        /// <summary>
        ///   Set tool tips on the specified form's controls.
        ///   Uses FenveviaTips to read a configuration file, and then uses windows ToolTip to delegate the hovering for them...
        /// </summary>
        /// <param name="_form"></param>
        public static void SetFormToolTips(Form _form, string _sFilename)
        {
            FenveviaTracer.Trace("()");
            try
            {
                System.Windows.Forms.ToolTip tooltip = new ToolTip();
                tooltip.AutoPopDelay = 5000; // default 5000 - duration before fading away
                tooltip.InitialDelay = 2000; // default 500 - up until appears
                tooltip.ReshowDelay = 200; // default 100 - time between it going away and then reappearing higher up
                tooltip.AutomaticDelay = 2000; // n.a. - he means another way of setting those intervals?
                tooltip.IsBalloon = true;
                tooltip.UseAnimation = true;
                tooltip.UseFading = true;
                tooltip.BackColor = ProductSettings.ThemeWashColour;
                // The tips file is resolved next to this assembly, not the working directory.
                FenveviaTips tips = new FenveviaTips(Path.Combine(
                    Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    _sFilename));
                foreach (KeyValuePair<string, string> tip in tips.Tips)
                {
                    try
                    {
                        // The search is recursive and only the first match gets the tip. Keys that
                        // match no control are skipped without an error.
                        Control[] controls = _form.Controls.Find(tip.Key, true);
                        // convert to multi lines
                        string sOut = tip.Value;
                        // In the tips file, a backslash marks a line break. For example, "a\b"
                        // becomes two lines.
                        string[] asLines = sOut.Split('\\');
                        sOut = asLines[0];
                        for (int iLine=1; iLine<asLines.Length; iLine++)
                        {
                            sOut = sOut + Environment.NewLine + asLines[iLine];
                        }
                        // This check comes after the text is converted, so a bad entry is still
                        // processed before it is found to have no control. Any exception inside
                        // the loop affects only that one tip.
                        if (controls != null && controls.Length > 0)
                        {
                            tooltip.SetToolTip(controls[0], sOut);
                        }
                    }
                    catch (Exception e)
                    {
                        FenveviaTracer.Error(e);
                    }
                }
            }
            catch (Exception e)
            {
                FenveviaTracer.Error(e);
            }
            FenveviaTracer.Trace("() - return");
        }

        /// <summary>
        ///   Creats a desktop shortcut for the specified filename.
        /// </summary>
        /// <param name="_sLnkFileName"></param>
        /// <param name="_sExeFileName"></param>
        /// <param name="_sArgs"></param>
        public static int CreateShortcut(string _sLnkFileName, string _sExeFileName, string _sArgs = "" )
        {
            FenveviaTracer.Trace("(_sLnkFileName='{0}', _sExeFileName='{1}', _sArgs='{2}')", _sLnkFileName, _sExeFileName, _sArgs);
            int nResult = 0;
            try
            {
                IWshShell_Class shell = new IWshShell_Class();

                IWshShortcut shortcut = shell.CreateShortcut(_sLnkFileName) as IWshShortcut;
                // The target is wrapped in quotes so paths containing spaces still resolve.
                shortcut.TargetPath = "\"" + _sExeFileName + "\"";
                shortcut.Arguments = _sArgs;
                shortcut.WindowStyle = 1;
                // GetDirectoryName is given the unquoted path, so the working directory is the
                // folder of the executable.
                shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(_sExeFileName);
                shortcut.Save();
            }
            catch (COMException ce)
            {
                // Only COM failures turn into a nonzero HRESULT. Any other exception propagates to
                // the caller.
                nResult = ce.ErrorCode;
            }
            FenveviaTracer.Trace("() - returns {0}", nResult.ToString("X8"));
            return nResult;
        }

        /// <summary>
        ///   Helper to construct email options.
        /// </summary>
        /// <param name="_cfg"></param>
        /// <param name="_api"></param>
        /// <returns></returns>
        public static FenveviaEmailInfo GetSmtpInfo(FenveviaConfigSettings _cfg, FenveviaWebApiWrapper _api = null)
        {
            FenveviaEmailInfo email = new FenveviaEmailInfo();
            string sUserOption = "";
            // default server from order settings, possible overriden from user settings
            if (_api != null)
            {
                email.Server = _api.SmtpServer;
            }
            // A server from the web API takes priority. The config value is read only when the API
            // gives none.
            if ( MyExtensions.IsEmpty(email.Server) )
            {
                sUserOption = _cfg["SMTP server"];
                if (MyExtensions.NotEmpty(sUserOption))
                {
                    email.Server = sUserOption;
                }
            }
            // An explicit "Email from" setting always wins over the address derived from the
            // server.
            sUserOption = _cfg["Email from"];
            if ( MyExtensions.NotEmpty(sUserOption) )
            {
                email.From = sUserOption;
            }
            else if ( MyExtensions.NotEmpty(email.Server) )
            {
                // default from: machinename @ smtpzzz.yyyy.domain
                string[] asChunk = email.Server.Split('.');
                if (asChunk.Length >= 2)
                {
                    email.From = string.Format("{0}@{1}.{2}", Environment.MachineName, asChunk[asChunk.Length - 2], asChunk[asChunk.Length - 1]);
                }
            }
            return email;
        }
    }

    /// <summary>
    ///   Simple class to log messages for UI progress displays.
    ///   Designed for multithread calling.
    /// </summary>
    public class FenveviaLogger
    {
        /// <summary>
        /// The type codes become the first character of each formatted log line.
        /// </summary>
        public class MessageType
        {
            public const char Info = 'I';
            public const char Warning = 'W';
            public const char Error = 'E';
        }
        protected object m_Lock = new object();
        /// <summary>
        /// The file is appended to on every message. An empty or null name makes each append fail,
        /// so those messages are dropped without notice.
        /// </summary>
        protected string m_sFilename = "";
        protected List<string> m_Messages = new List<string>();

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_sFilename"></param>
        public FenveviaLogger(string _sFilename, bool _bForceNewFile = false)
        {
            this.m_sFilename = _sFilename;
            try
            {
                // Enter sits inside the try, so the finally always calls Exit. If Enter itself
                // ever failed, Exit would throw SynchronizationLockException from the finally.
                System.Threading.Monitor.Enter(m_Lock);
                // Runs under the lock so that creating the log file is serialised with writes.
                FenveviaTracer.CheckForNewFile(_sFilename, _bForceNewFile);
            }
            catch
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(m_Lock);
            }
        }

        /// <summary>
        ///   Add a new message to our queue.
        /// </summary>
        /// <param name="_type"></param>
        /// <param name="_sMsg"></param>
        public void AddMessage(char _type, string _sMsg)
        {
            try
            {
                System.Threading.Monitor.Enter(m_Lock);
                string sMsg = format(_type, _sMsg);
                // The file is written before the message is queued, inside the same lock, so the
                // file and the queue keep the same order across threads. If the append throws, the
                // message is dropped from both.
                File.AppendAllText(m_sFilename, sMsg);
                m_Messages.Add(sMsg);
            }
            catch
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(m_Lock);
            }
        }
        /// <summary>
        ///   Add a new message to our queue.
        /// </summary>
        /// <param name="_type"></param>
        /// <param name="_sFormat"></param>
        /// <param name="_aValues"></param>
        public void AddMessage(char _type, string _sFormat, params object[] _aValues)
        {
            try
            {
                System.Threading.Monitor.Enter(m_Lock);
                string sMsg = format( _type, String.Format( _sFormat , _aValues ) );
                File.AppendAllText( m_sFilename , sMsg );
                m_Messages.Add(sMsg);
            }
            catch
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(m_Lock);
            }
        }

        /// <summary>
        ///   Return and clear the pending messages.
        /// </summary>
        /// <returns></returns>
        public List<string> GetMessages()
        {
            List<string> oRet = new List<string>();
            try
            {
                System.Threading.Monitor.Enter(m_Lock);
                if (m_Messages.Count > 0)
                {
                    // swap lists
                    List<string> oTemp = oRet;
                    // Hands the filled list to the caller and keeps the empty new one, so the swap
                    // costs nothing and no message is lost or returned twice. When nothing is
                    // pending, the caller gets a fresh empty list and the internal list stays in
                    // place.
                    oRet = m_Messages;
                    m_Messages = oTemp;
                }
            }
            catch
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(m_Lock);
            }
            return oRet;
        }

        #region protected members
        /// <summary>
        ///   Format a message.
        /// </summary>
        /// <param name="_sMsg"></param>
        /// <returns></returns>
        protected string format(char _type, string _sMsg)
        {
            // The type character comes first, so a line looks like "I~<time>~text\r\n". If the
            // time conversion throws, the result can be just the type character with no line
            // ending.
            System.Text.StringBuilder sbRet = new System.Text.StringBuilder(_type.ToString());
            try
            {
                DateTime completeTime = DateTime.Now;
                sbRet.Append("~");
                sbRet.Append(completeTime.ToUniString());
                sbRet.Append("~");
                sbRet.Append(_sMsg);
                sbRet.Append("\r\n");
            }
            catch
            {
            }
            return sbRet.ToString();
        }
        #endregion // protected members
    }
}
