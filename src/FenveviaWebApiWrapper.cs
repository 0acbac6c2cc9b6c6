/*
 * Wraps the raldator_api web-service proxy for the client. The constructor settles the URL,
 * optional proxy, timeout, credentials and a cookie container, and each other method makes one web
 * call and reads the reply. Each reply is searched for a Response element whose success attribute
 * decides the outcome: on failure error_message goes into LastErrorMessage and an exception is
 * thrown. A reply with no Response element passes silently and the method returns its default.
 * Login and GetSystemOptions fill the option properties, and one m_WebAPI instance serves every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Raldator.LibUtils;
using System.Net;
using System.IO;
using Raldator.ClientLibUtils.Properties;
using System.Xml;
using Raldator.ClientLibUtils.raldator_web_api;

namespace Raldator.ClientLibUtils {
    public class FenveviaWebApiWrapper {
        /// <summary>
        /// A single proxy instance is reused for every call, so the URL, proxy, timeout,
        /// credentials and cookie container set in the constructor apply to all of them.
        /// </summary>
        private raldator_api m_WebAPI;
        /// <summary>
        /// This is set once GetSystemOptions has run without an error reply, so later calls skip
        /// the request unless forced.
        /// </summary>
        private bool      m_bGotSystemOptions;

        /// <summary>
        /// The URL is chosen in order: the _sUrl argument, then the "WebService URL" config
        /// setting, then the localhost default. The empty default argument falls through to the
        /// config.
        /// </summary>
        public FenveviaWebApiWrapper(ProductSettings.Feature _feature, string _sUrl="") {
            FenveviaTracer.Trace("(Feature={0})", _feature);
            ClientFeature = _feature;
            FenveviaConfigSettings mcs = ClientUtils.OpenClientConfigSettings(ClientFeature, false);
            FenveviaTracer.Trace("() - constructing web API");
            m_WebAPI = new raldator_api();
            if (_sUrl.IsEmpty())   // no server on command line
                _sUrl = mcs["WebService URL"];
            if (_sUrl.IsEmpty())   // nothing specified - localhost
                _sUrl = "http://localhost/webservice/api.asmx";
            // An exception from setting Url is only logged. Construction continues, and later
            // calls use whatever Url the proxy then holds.
            try {
                m_WebAPI.Url = _sUrl;
            } catch (Exception x) {
                FenveviaTracer.Error(x);
            }
            // These are start values. Login and GetSystemOptions overwrite the option values from
            // server replies.
            LDAPAuthentication = false;
            ClientOptions = 0;
            MinAddressLines = 2;
            LoggedIn = false;
            LastErrorMessage = "";
            // ServicePointManager is process-wide, so this raises the per-host connection limit
            // for every HTTP client in the process, not only this wrapper.
            ServicePointManager.DefaultConnectionLimit = 100;
            // Proxy detection runs only when the UseProxy setting is true. Otherwise
            // m_WebAPI.Proxy is not touched here.
            if (mcs["UseProxy"].IsTrue()) {
                try {
                    FenveviaTracer.Trace("() - Locating Proxy");
                    bool bEnabled = Convert.ToBoolean((int)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyEnable", 0));
                    string sProxy = (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyServer", "");
                    string[] asProxyID = sProxy.Split(';');
                    Uri rHttp = null;
                    Uri rHttps = null;
                    foreach (string sID in asProxyID) {
                        if (sID.StartsWith("http="))
                            rHttp = new Uri(sID.Replace("=", "://"));
                        if (sID.StartsWith("https="))
                            rHttps = new Uri(sID.Replace("s=", "://"));
                    }
                    Uri rWebSite = new Uri(m_WebAPI.Url);
                    // GetProxy returns the destination itself when the system settings send it
                    // direct. In that case the comparison below leaves m_WebAPI.Proxy unset.
                    IWebProxy wp = WebRequest.GetSystemWebProxy();
                    Uri rProxy = wp.GetProxy(rWebSite);
                    if (!rProxy.AbsoluteUri.Equals(rWebSite.AbsoluteUri)) {
                        // For an https service with an https= entry, an explicit WebProxy for that
                        // entry replaces the system proxy. In every other proxied case, the system
                        // proxy is used as it is.
                        if (m_WebAPI.Url.StartsWith("https") && rHttps != null) {
                            WebProxy wpHttps = new WebProxy(rHttps);
                            wp = wpHttps;
                            rProxy = wpHttps.Address;
                        }
                        m_WebAPI.Proxy = wp;
                        // The logged-on user's network credentials go to the proxy for proxies
                        // that demand authentication.
                        m_WebAPI.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                        FenveviaTracer.Trace("() - Located proxy '{0}'", rProxy.AbsoluteUri);
                    }
                } catch (Exception x) {
                    // Any failure in this step is logged and construction goes on, for example a
                    // missing Internet Settings key making the registry cast throw.
                    FenveviaTracer.Error(x);
                }
            }
            // The config holds the timeout in seconds, defaulting to 120. The Timeout property
            // turns that into 120000 milliseconds on the proxy, so this must come after m_WebAPI
            // is created.
            Timeout = mcs.GetInt("Timeout", 120);
            m_WebAPI.Credentials = CredentialCache.DefaultNetworkCredentials;
            // A fresh cookie container per wrapper lets cookies from one response, such as
            // Login's, be sent with later calls through the same instance.
            m_WebAPI.CookieContainer = new CookieContainer();
            FenveviaTracer.Trace("() - constructed ok");
        }
        public bool              LDAPAuthentication { get; protected set; }
        public int               ClientOptions      { get; protected set; }
        public int               MinAddressLines    { get; protected set; }
        public bool              LoggedIn           { get; protected set; }
        public ProductSettings.Feature ClientFeature { get; protected set; }
        public string            Url                { get { return m_WebAPI.Url; } }
        public string            LastErrorMessage   { get; set; }
        public string            SmtpServer         { get; set; }
        public string            UserEmail          { get; set; }
        /// <summary>
        /// The value is in seconds here and milliseconds on the proxy. Setting 30 stores 30000,
        /// while reading back 1500 ms yields 1 through integer division.
        /// </summary>
        public int               Timeout {
            get {
                return m_WebAPI.Timeout / 1000;
            }
            set {
                m_WebAPI.Timeout = value * 1000;
            }
        }

        /// <summary>
        /// A failed reply throws WebException with the server's error_message, so false comes back
        /// only when the reply lacks a Response element. LoggedIn is cleared first, so a call that
        /// throws leaves it false.
        /// </summary>
        public bool Login(string _sUsername, string _sPassword) {
            FenveviaTracer.Trace("(username='{0}')", _sUsername);
            LoggedIn = false;
            XmlNode xNR = m_WebAPI.Login(_sUsername, _sPassword);
            XmlElement xN = (XmlElement)xNR.SelectSingleNode("Response");
            if (xN != null) {
                if (xN.GetAttribute("success").IsTrue())
                    LoggedIn = true;
                else {
                    LastErrorMessage = xN.GetAttribute("error_message");
                    FenveviaTracer.Error("() - {0}", LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
                // The extras are optional. A non-numeric ClientOptions throws even after LoggedIn
                // was set. SmtpMail is Base64 of UTF-8 text that Left and Right split at '?', with
                // the first part going to SmtpServer and the second to UserEmail.
                string sVal = xN.GetAttribute("ClientOptions");
                if (sVal.NotEmpty())
                    ClientOptions = int.Parse(sVal);
                sVal = xN.GetAttribute("SmtpMail");
                if (sVal.NotEmpty()) {
                    sVal = Encoding.UTF8.GetString(Convert.FromBase64String(sVal));
                    SmtpServer = sVal.Left('?', false);
                    UserEmail = sVal.Right('?', false);
                }
            }
            FenveviaTracer.Trace("() - returns {0}", LoggedIn);
            return LoggedIn;
        }

        /// <summary>
        /// Same as PostLetterWithCustomData with no custom data.
        /// </summary>
        public void PostLetter2(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _TPI, int _postFlags, string _sPreScannedAddress) {
            PostLetterWithCustomData(_CLI, _TPI, _postFlags, _sPreScannedAddress, null);
        }

        /// <summary>
        /// Reads the whole PDF into memory and posts it in a single call with the letter name,
        /// template title, supplements, flags, pre-scanned address, custom data and submit code. A
        /// failed reply becomes a FenveviaPostLetterException. It carries the error code attribute
        /// or a resource default, any inner message, and a warning flag that is set whenever the
        /// warning attribute exists, whatever its value.
        /// </summary>
        public void PostLetterWithCustomData(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _TPI, int _postFlags, string _sPreScannedAddress, string[] _asCustomData) {
            FenveviaTracer.Trace("(_CLI={0} [SubmitCode={1}], _TPI={2}, _postFlags={3})", _CLI.ToString(), _CLI.SubmitCode, _TPI.ToString(), _postFlags);
            FileStream PdfFileStream = null;
            BinaryReader pdfReader = null;
            XmlNode xNR = null;
            try {
                FileInfo fileinfo = new FileInfo(_CLI.PdfFileName);
                PdfFileStream = new FileStream(_CLI.PdfFileName, FileMode.Open, FileAccess.Read);
                pdfReader = new BinaryReader(PdfFileStream);
                byte[] pdfBytes = pdfReader.ReadBytes((int)fileinfo.Length);
                xNR = m_WebAPI.PostLetterWithCustomData2(pdfBytes, _CLI.Name, _TPI.Title, _CLI.Supplements, _postFlags, _sPreScannedAddress, _asCustomData, _CLI.SubmitCode);
                XmlElement xE = (XmlElement)xNR.SelectSingleNode("Response");
                if (xE != null) {
                    if (!xE.GetAttribute("success").IsTrue()) {
                        LastErrorMessage = xE.GetAttribute("error_message");
                        string sErrorType = xE.HasAttribute(FenveviaClientLetterInfo.XML_ERRCODE) ? xE.GetAttribute(FenveviaClientLetterInfo.XML_ERRCODE) : Resources.WebApiWrapper_Error_Type_Undetermined;
                        string sMore = xE.HasAttribute(FenveviaClientLetterInfo.XML_INNERMSG) ? xE.GetAttribute(FenveviaClientLetterInfo.XML_INNERMSG)
                                                                        : "";
                        bool bWarning = xE.HasAttribute(FenveviaClientLetterInfo.XML_WARNING);
                        throw new FenveviaPostLetterException(sErrorType, LastErrorMessage, sMore, bWarning);
                    }
                }
            } finally {
                // This runs on success and on any exception, so the PDF file is released even when
                // the web call or the reply check throws.
                if (pdfReader != null)
                    pdfReader.Close();
                if (PdfFileStream != null) {
                    PdfFileStream.Close();
                    PdfFileStream.Dispose();
                }
            }
            FenveviaTracer.Trace("() - return");
        }

        /// <summary>
        /// _CLI may be null, in which case no PDF is sent and the job name comes from the address
        /// file, with "list.csv" giving "list". _TPI must not be null, since its ToString and Title
        /// are read. Returns the count the server reports, or 0 when the count attribute is missing
        /// or not a number or the reply has no Response element.
        /// </summary>
        public int PostMailMergeLetter(FenveviaClientLetterInfo _CLI, string _sAddressFile, FenveviaClientTemplateInfo _TPI, int _postFlags, string _sSubmitCode) {
            FenveviaTracer.Trace("(_CLI={0}, _sAddressFile='{1}', _TPI={2}, _postFlags={3}, _sSubmitCode='{4}')",
                            _CLI!=null ? _CLI.ToString() : "null", _sAddressFile, _TPI.ToString(), _postFlags, _sSubmitCode);
            int iCount = 0;
            FileStream PdfFileStream = null, AddressFileStream = null;
            BinaryReader pdfReader = null, addressReader = null;
            XmlNode xNR = null;
            try {
                byte[] pdfBytes = null, addressData = null;
                if (_CLI!=null) {
                    FileInfo fileinfo = new FileInfo(_CLI.PdfFileName);
                    PdfFileStream = new FileStream(_CLI.PdfFileName, FileMode.Open, FileAccess.Read);
                    pdfReader = new BinaryReader(PdfFileStream);
                    pdfBytes = pdfReader.ReadBytes((int)fileinfo.Length);
                }
                FileInfo finfo = new FileInfo(_sAddressFile);
                AddressFileStream = new FileStream(_sAddressFile, FileMode.Open, FileAccess.Read);
                addressReader = new BinaryReader(AddressFileStream);
                // The address file goes to the server as raw bytes, with no parsing on this side.
                addressData = addressReader.ReadBytes((int)finfo.Length);
                string sName = _CLI!=null ? _CLI.Name : Path.GetFileNameWithoutExtension(_sAddressFile);
                xNR = m_WebAPI.PostMailMergeLetter2(pdfBytes, addressData, sName, _TPI.Title, _postFlags, _sSubmitCode);
                XmlElement xE = (XmlElement)xNR.SelectSingleNode("Response");
                if (xE != null) {
                    if (!xE.GetAttribute("success").IsTrue()) {
                        LastErrorMessage = xE.GetAttribute("error_message");
                        string sErrorType = xE.HasAttribute(FenveviaClientLetterInfo.XML_ERRCODE) ? xE.GetAttribute(FenveviaClientLetterInfo.XML_ERRCODE) : Resources.WebApiWrapper_Error_Type_Undetermined;
                        string sMore = xE.HasAttribute(FenveviaClientLetterInfo.XML_INNERMSG) ? xE.GetAttribute(FenveviaClientLetterInfo.XML_INNERMSG)
                                                                        : "";
                        // Unlike PostLetterWithCustomData, a mail-merge failure is never flagged
                        // as a warning.
                        throw new FenveviaPostLetterException(sErrorType, LastErrorMessage, sMore, false);
                    } else {
                        if (xE.HasAttribute(FenveviaClientLetterInfo.XML_COUNT))
                            int.TryParse(xE.GetAttribute(FenveviaClientLetterInfo.XML_COUNT), out iCount);
                    }
                }
            } finally {
                // Each reader and stream has its own null check, so cleanup works whether the
                // optional PDF was opened or an earlier step threw.
                if (pdfReader != null)
                    pdfReader.Close();
                if (addressReader != null)
                    addressReader.Close();
                if (PdfFileStream != null) {
                    PdfFileStream.Close();
                    PdfFileStream.Dispose();
                }
                if (AddressFileStream != null) {
                    AddressFileStream.Close();
                    AddressFileStream.Dispose();
                }
            }
            FenveviaTracer.Trace("() - returns {0}", iCount);
            return iCount;
        }


        /// <summary>
        /// Relays a letter PDF with its combine hash, original data, insert references and submit
        /// code. A failed reply throws a plain Exception, not WebException or
        /// FenveviaPostLetterException, so callers catching only those types will not see it.
        /// </summary>
        public void RelayLetter(FenveviaLetterInfo _LI, FenveviaTemplateInfo _TPI, int _relayFlags, string[] _asOriginalData, string[] _asInsertRefs) {
            FenveviaTracer.Trace("(_LI={0} [SubmitCode={1}], _TPI={2}, _relayFlags={3})", _LI.ToString(), _LI.SubmitCode, _TPI.ToString(), _relayFlags);
            FileStream PdfFileStream = null;
            BinaryReader pdfReader = null;
            XmlNode xNR = null;
            try {
                FileInfo fileinfo = new FileInfo(_LI.PdfFileName);
                PdfFileStream = new FileStream(_LI.PdfFileName, FileMode.Open, FileAccess.Read);
                pdfReader = new BinaryReader(PdfFileStream);
                byte[] pdfBytes = pdfReader.ReadBytes((int)fileinfo.Length);
                xNR = m_WebAPI.RelayLetter4(pdfBytes, _TPI.Title, _relayFlags, _LI.CombineHash, _asOriginalData,
                                            _asInsertRefs, _LI.SubmitCode);
                XmlElement xE = (XmlElement)xNR.SelectSingleNode("Response");
                if (xE != null) {
                    if (!xE.GetAttribute("success").IsTrue()) {
                        LastErrorMessage = xE.GetAttribute("error_message");
                        throw new Exception(LastErrorMessage);
                    }
                }
            } finally {
                if (pdfReader != null)
                    pdfReader.Close();
                if (PdfFileStream != null) {
                    PdfFileStream.Close();
                    PdfFileStream.Dispose();
                }
            }
            FenveviaTracer.Trace("() - return");
        }
        /// <summary>
        /// Calls RelayMessage with code 1 and the originator to list returned letters. Each
        /// element's text is split at '~' by Left and Right into a return type and a letter id, and
        /// a part that fails int or long parsing throws. The type is cast straight to
        /// DbaseUtils.LetterReturnCodes, so a number outside the enum still becomes a value.
        /// </summary>
        public FenveviaLetterInfo[] GetReturnedRelayedLetters(string _sOriginator) {
            FenveviaTracer.Trace("(_sOriginator={0})", _sOriginator);
            List<FenveviaLetterInfo> retLetters = new List<FenveviaLetterInfo>();
            XmlNode xNR = m_WebAPI.RelayMessage(1, new string[] { _sOriginator }, null);
            XmlElement response = (XmlElement)xNR.SelectSingleNode("Response");
            if (response != null) {
                if (response.GetAttribute("success").IsTrue()) {
                    // This XPath is evaluated from the whole reply node, not from the Response
                    // element found above.
                    XmlNodeList letters = xNR.SelectNodes("Response/" + FenveviaClientLetterInfo.XML_RETURNEDLETTER);
                    foreach (XmlNode xLetter in letters) {
                        int iType = int.Parse(xLetter.InnerText.Left('~', false));
                        long letterID = long.Parse(xLetter.InnerText.Right('~', false));
                        FenveviaLetterInfo thisLetter = new FenveviaLetterInfo(letterID, 1);
                        thisLetter.ReturnCode = (DbaseUtils.LetterReturnCodes)iType;
                        retLetters.Add(thisLetter);
                    }
                } else {
                    LastErrorMessage = response.GetAttribute("error_message");
                    throw new Exception(LastErrorMessage);
                }
            }
            FenveviaTracer.Trace("() - returns {0} items", retLetters.Count);
            return retLetters.ToArray();
        }

        /// <summary>
        /// Each background element becomes a FenveviaClientBackgroundInfo with organisation 0. The
        /// list comes back empty when the reply names none or lacks a Response element.
        /// </summary>
        public List<FenveviaClientBackgroundInfo> GetBackgrounds() {
            FenveviaTracer.Trace("()");
            List<FenveviaClientBackgroundInfo> list = new List<FenveviaClientBackgroundInfo>();
            XmlNode xNR = m_WebAPI.GetBackgrounds();
            XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
            if (xResponse != null) {
                if (xResponse.GetAttribute("success").IsTrue()) {
                    XmlNodeList xBackgrounds = xResponse.SelectNodes("background");
                    if (xBackgrounds != null) {
                        foreach (XmlNode xBack in xBackgrounds) {
                            FenveviaClientBackgroundInfo thisItem = new FenveviaClientBackgroundInfo(xBack, 0);
                            list.Add(thisItem);
                        }
                    }
                } else {
                    LastErrorMessage = xResponse.GetAttribute("error_message");
                    FenveviaTracer.Error("() - " + LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
            }
            FenveviaTracer.Trace("() - return");
            return list;
        }

        /// <summary>
        /// Each template element goes through the XML constructor of FenveviaClientTemplateInfo.
        /// One element with a bad id or address box therefore throws, and no list is returned.
        /// </summary>
        public List<FenveviaClientTemplateInfo> GetTemplates() {
            FenveviaTracer.Trace("()");
            List<FenveviaClientTemplateInfo> list = new List<FenveviaClientTemplateInfo>();
            XmlNode xNR = m_WebAPI.GetTemplates();
            XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
            if (xResponse != null) {
                if (xResponse.GetAttribute("success").IsTrue()) {
                    XmlNodeList xTemplates = xResponse.SelectNodes("template");
                    if (xTemplates != null) {
                        foreach (XmlNode xTemplate in xTemplates) {
                            FenveviaClientTemplateInfo thisItem = new FenveviaClientTemplateInfo(xTemplate, 0);
                            list.Add(thisItem);
                        }
                    }
                } else {
                    LastErrorMessage = xResponse.GetAttribute("error_message");
                    FenveviaTracer.Error("() - " + LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
            }
            FenveviaTracer.Trace("() - return {0} items", list.Count);
            return list;
        }

        /// <summary>
        /// Gets the exact mailing price.
        /// </summary>
        /// <param name="asAddress">The string relating to the combined addresses/fields.</param>
        /// <param name="aPages">The array[2] numbers of pages - for colour and B&W.</param>
        /// <param name="paperSize">The paper size.</param>
        /// <returns>All mailing costs</returns>
        /// <exception cref="WebException"></exception>
        public string GetMailingPrice(bool _bFirst, bool _bColour, bool _bSimplex, string[] asAddress, int[] aPages, int paperSize) {
            FenveviaTracer.Trace("()");
            string sPrice = "";
            // SetFlag adds one posting flag per switch that is true. For example, first class with
            // colour sets FirstClass and Colour and leaves Simplex clear.
            int flags = 0;
            if (_bFirst)
                flags = flags.SetFlag(DbaseUtils.PostingFlags.FirstClass);
            if (_bColour)
                flags = flags.SetFlag(DbaseUtils.PostingFlags.Colour);
            if (_bSimplex)
                flags = flags.SetFlag(DbaseUtils.PostingFlags.Simplex);
            XmlNode xNR = m_WebAPI.GetMailingPrice(flags, asAddress, aPages, paperSize);

            XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
            if (xResponse != null) {
                if (xResponse.GetAttribute("success").IsTrue()) {
                    // The price is returned as the server's text, unparsed. It stays empty if the
                    // reply has no Response element.
                    sPrice = xResponse.GetAttribute("price");
                } else {
                    LastErrorMessage = xResponse.GetAttribute("error_message");
                    FenveviaTracer.Error("() - " + LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
            }
            FenveviaTracer.Trace("() - return {0}", sPrice);
            return sPrice;
        }

        /// <summary>
        /// Gets all available much-needed details from the webservice
        /// </summary>
        public void GetSystemOptions(bool _bReallyGet=false) {
            FenveviaTracer.Trace("()");
            // Options are cached: after one fetch the call returns at once unless _bReallyGet is
            // true.
            if (!m_bGotSystemOptions || _bReallyGet) {
                XmlNode xNR = m_WebAPI.GetSystemOptions2(ClientUtils.GetClientIDString(ClientFeature));
                XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
                if (xResponse != null) {
                    if (xResponse.GetAttribute("success").IsTrue()) {
                        xResponse = (XmlElement)xResponse.SelectSingleNode("Options");
                        if (xResponse != null) {
                            // Only three option names are read and other attributes are ignored. A
                            // non-numeric ClientOptions or minAddrLines throws before the cache
                            // flag is set.
                            foreach (XmlAttribute xA in xResponse.Attributes) {
                                switch (xA.Name) {
                                    case "LDAPAuthentication":
                                        LDAPAuthentication = xA.Value.IsTrue();
                                        break;
                                    case "ClientOptions":
                                        ClientOptions = int.Parse(xA.Value);
                                        break;
                                    case "minAddrLines":
                                        MinAddressLines = int.Parse(xA.Value);
                                        break;
                                }
                            }
                        } 
                    } else {
                        LastErrorMessage = xResponse.GetAttribute("error_message");
                        FenveviaTracer.Error("() - " + LastErrorMessage);
                        throw new WebException(LastErrorMessage);
                    }
                }
                // This is also reached when the reply lacks Response or Options, so such a reply
                // still counts as fetched. A failed reply throws before this line, leaving a later
                // call free to retry.
                m_bGotSystemOptions = true;
            }
            FenveviaTracer.Trace("() - return");
        }
        /// <summary>
        /// This looks up the Web Service for any per-user costing information.
        /// </summary>
        /// <param name="output">This indicates the type of information required  (basically the scope).</param>
        /// <returns>A Dictionary containing the PriceBand Name and the override price.</returns>
        /// <exception cref="WebException"></exception>
        public Dictionary<string, decimal> GetUserPricing(string output) {
            Dictionary<string, decimal> ret = new Dictionary<string, decimal>();
            XmlNode xNR = m_WebAPI.GetUserPricing(output);

            XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
            if (xResponse != null) {
                if (xResponse.GetAttribute("success").IsTrue()) {
                    xResponse = (XmlElement)xResponse.SelectSingleNode("UserPrice");
                    if (xResponse != null) {
                        // Each attribute of UserPrice becomes one entry keyed by its name. XML
                        // forbids duplicate attribute names on an element, so Add cannot collide,
                        // and a value TryParse rejects is stored as 0.
                        foreach (XmlAttribute xAttr in xResponse.Attributes) {
                            decimal D = new decimal();
                            decimal.TryParse(xAttr.Value, out D);
                            ret.Add(xAttr.Name, D);
                        }
                    }
                } else {
                    LastErrorMessage = xResponse.GetAttribute("error_message");
                    FenveviaTracer.Error("() - " + LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
            }
            return ret;
        }

        /// <summary>
        /// This gets the background forms for the selected background name.
        /// </summary>
        /// <param name="_sBackName">The identifier of the background.</param>
        /// <param name="_bFrontContinues">(ref) whether the second page is a continuation of the back or a new sheet.</param>
        /// <returns>Base64-encoded PDF pages for the front sheet and continuation sheet</returns>
        public string[] GetBackgroundForms(string _sBackName, ref bool _bFrontContinues) {
            // Both slots start empty and the flag starts false. A reply without Response,
            // FrontSheet or ContinuationSheet therefore yields empty strings and false rather than
            // null.
            string[] forms = new string[] { "", "" };
            _bFrontContinues = false;
            XmlNode xNR = m_WebAPI.GetBackgroundForms(_sBackName);
            XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
            if (xResponse != null) {
                if (xResponse.GetAttribute("success").IsTrue()) {
                    _bFrontContinues = xResponse.GetAttribute("frontcontinues").IsTrue();
                    XmlNode xForm = xResponse.SelectSingleNode("FrontSheet");
                    if (xForm != null)
                        forms[0] = xForm.InnerText;
                    xForm = xResponse.SelectSingleNode("ContinuationSheet");
                    if (xForm != null)
                        forms[1] = xForm.InnerText;
                } else {
                    LastErrorMessage = xResponse.GetAttribute("error_message");
                    FenveviaTracer.Error("() - " + LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
            }
            return forms;
        }
        /// <summary>
        /// This returns the PDF letter preview for the webservice once the body text has been combined.
        /// </summary>
        /// <param name="_CLI"></param>
        /// <param name="_TPI"></param>
        /// <param name="_postFlags"></param>
        /// <returns>Base64-encoded PDF page for the completed letter</returns>
        /// <exception cref="WebException"></exception>
        public string GetPreviewForm(FenveviaClientLetterInfo _CLI, FenveviaClientTemplateInfo _TPI, int _postFlags) {
            // Returns the text of the form element, or an empty string when the reply carries
            // none. The PDF file is closed in finally, as in the posting methods.
            string preview = "";
            FileStream PdfFileStream = null;
            BinaryReader pdfReader = null;
            XmlNode xNR = null;
            try {
                FileInfo fileinfo = new FileInfo(_CLI.PdfFileName);
                PdfFileStream = new FileStream(_CLI.PdfFileName, FileMode.Open, FileAccess.Read);
                pdfReader = new BinaryReader(PdfFileStream);
                byte[] pdfBytes = pdfReader.ReadBytes((int)fileinfo.Length);
                xNR = m_WebAPI.GetPreviewForm(pdfBytes, _TPI.Title, _CLI.Supplements, _postFlags);
                XmlElement xResponse = (XmlElement)xNR.SelectSingleNode("Response");
                if (xResponse != null) {
                    if (xResponse.GetAttribute("success").IsTrue()) {
                        XmlNode xForm = xResponse.SelectSingleNode("form");
                        if (xForm != null)
                            preview = xForm.InnerText;
                    } else {
                        LastErrorMessage = xResponse.GetAttribute("error_message");
                        FenveviaTracer.Error("() - " + LastErrorMessage);
                        throw new WebException(LastErrorMessage);
                    }
                }
            } finally {
                if (pdfReader != null)
                    pdfReader.Close();
                if (PdfFileStream != null) {
                    PdfFileStream.Close();
                    PdfFileStream.Dispose();
                }
            }
            return preview;
        }

        /// <summary>
        /// This runs a selected report.
        /// </summary>
        /// <param name="_sReportName">The filename of the report (with extension).</param>
        /// <param name="dtStart">The beginning of the date range.</param>
        /// <param name="dtEnd">The end of the date range.</param>
        /// <returns>Dictionary of the name of the report and the string file data</returns>
        public Dictionary<string, string> RunReport(string _sReportName, DateTime dtStart, DateTime dtEnd) {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Both dates go as ToYearMonthDayString text, and the class argument is empty.
            XmlNode xNR = m_WebAPI.RunReport(_sReportName, dtStart.ToYearMonthDayString(), dtEnd.ToYearMonthDayString(), "");   // no class
            XmlElement response = (XmlElement)xNR.SelectSingleNode("Response");
            if (response != null) {
                if (response.GetAttribute("success").IsTrue()) {
                    XmlNodeList xFiles = response.SelectNodes("filedata");
                    // Keys are the name attributes of the filedata elements, and a missing name
                    // gives an empty key. Two elements with the same name make Dictionary.Add
                    // throw ArgumentException.
                    foreach (XmlNode xFile in xFiles) {
                        dict.Add(((XmlElement)xFile).GetAttribute("name"), xFile.InnerText);
                    }
                } else {
                    LastErrorMessage = response.GetAttribute("error_message");
                    FenveviaTracer.Error("() - " + LastErrorMessage);
                    throw new WebException(LastErrorMessage);
                }
            }
            return dict;
        }
        
        public static string WebserviceUrlFromServerName(string _sServer) {
            if (!_sServer.Begins("http"))
                _sServer = "http://" + _sServer;
            return _sServer.Trim() + "/webservice/api.asmx";
        }
    }
}
