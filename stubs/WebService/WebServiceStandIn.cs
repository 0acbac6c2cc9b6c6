// Stand-in for the company's posting web service (/webservice/api.asmx), which cannot be had here: answers the SOAP 1.1 calls of src/raldator_web_api from a data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Raldator.Stubs {
    public class WebServiceStandIn {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ApiNs = "http://www.raldator.net/";
        private const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
        private const string CookieName = "FenveviaSession";
        private const int FirstClass = 1, Simplex = 4;   // posting flag bits
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private readonly object m_Lock = new object();
        private readonly string m_sDataFolder;
        private readonly Dictionary<string, string> m_Sessions = new Dictionary<string, string>();
        private XmlDocument m_Data;
        private XmlDocument m_Posted;
        private int m_NextId;
        private HttpListener m_Listener;
        private Thread m_Thread;

        public WebServiceStandIn(string dataFolder) {
            m_sDataFolder = Path.GetFullPath(dataFolder);
        }

        private string PostedFolder { get { return Path.Combine(m_sDataFolder, "posted"); } }

        public void Start(int port) {
            lock (m_Lock) {
                m_Data = new XmlDocument();
                m_Data.Load(Path.Combine(m_sDataFolder, "data.xml"));
                m_Posted = new XmlDocument();
                string sPosted = Path.Combine(PostedFolder, "posted.xml");
                if (File.Exists(sPosted))
                    m_Posted.Load(sPosted);
                else
                    m_Posted.AppendChild(m_Posted.CreateElement("posted"));
                m_NextId = 1;
                foreach (XmlElement xItem in m_Posted.DocumentElement.SelectNodes("item")) {
                    int id;
                    if (int.TryParse(xItem.GetAttribute("id"), out id) && id >= m_NextId)
                        m_NextId = id + 1;
                }
                m_Sessions.Clear();
            }
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(string.Format(Inv, "http://127.0.0.1:{0}/webservice/", port));
            m_Listener.Start();
            HttpListener listener = m_Listener;
            m_Thread = new Thread(() => Listen(listener)) { IsBackground = true, Name = "WebServiceStandIn" };
            m_Thread.Start();
        }

        public void Stop() {
            HttpListener listener = m_Listener;
            m_Listener = null;
            if (listener == null)
                return;
            try {
                listener.Stop();
                listener.Close();
            } catch (ObjectDisposedException) {
            }
            if (m_Thread != null && m_Thread != Thread.CurrentThread)
                m_Thread.Join(5000);
            m_Thread = null;
        }

        private void Listen(HttpListener _Listener) {
            while (_Listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = _Listener.GetContext();
                } catch (Exception) {
                    break;   // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext _Context) {
            HttpListenerResponse response = _Context.Response;
            try {
                if (_Context.Request.HttpMethod != "POST" || !_Context.Request.Url.AbsolutePath.Equals("/webservice/api.asmx", StringComparison.OrdinalIgnoreCase)) {
                    Send(response, 404, "text/plain; charset=utf-8", "This stand-in answers SOAP 1.1 POSTs to /webservice/api.asmx only");
                    return;
                }
                XmlDocument xRequest = new XmlDocument();
                xRequest.Load(_Context.Request.InputStream);
                XmlElement xOp = null;
                foreach (XmlNode xN in xRequest.DocumentElement.ChildNodes)
                    if (xN is XmlElement && xN.LocalName == "Body")
                        foreach (XmlNode xC in xN.ChildNodes)
                            if (xOp == null && xC is XmlElement)
                                xOp = (XmlElement)xC;
                if (xOp == null) {
                    Send(response, 500, "text/xml; charset=utf-8", Fault("Request has no SOAP body"));
                    return;
                }
                Reply reply;
                lock (m_Lock) {
                    reply = Dispatch(xOp, SessionUser(_Context.Request));
                }
                if (reply == null) {
                    Send(response, 500, "text/xml; charset=utf-8", Fault("Operation " + xOp.LocalName + " is not served by this stand-in"));
                    return;
                }
                if (reply.Cookie != null)
                    response.AppendHeader("Set-Cookie", CookieName + "=" + reply.Cookie + "; path=/");
                Send(response, 200, "text/xml; charset=utf-8", Envelope(xOp.LocalName, reply));
            } catch (Exception x) {
                try {   // a request that is not XML or has a malformed value is the client's fault, anything else the stand-in's
                    bool bClient = x is XmlException || x is FormatException || x is OverflowException;
                    Send(response, 500, "text/xml; charset=utf-8", Fault(x.GetType().Name + ": " + x.Message, bClient ? "soap:Client" : "soap:Server"));
                } catch (Exception) {
                }
            }
        }

        private static void Send(HttpListenerResponse _Response, int _Status, string _sContentType, string _sBody) {
            byte[] body = new UTF8Encoding(false).GetBytes(_sBody);
            _Response.StatusCode = _Status;
            _Response.ContentType = _sContentType;
            _Response.ContentLength64 = body.Length;
            _Response.OutputStream.Write(body, 0, body.Length);
            _Response.OutputStream.Close();
        }

        private string SessionUser(HttpListenerRequest _Request) {
            string sCookies = _Request.Headers["Cookie"] ?? "";
            foreach (string sPart in sCookies.Split(';', ',')) {
                string[] asKV = sPart.Trim().Split(new[] { '=' }, 2);
                string sUser;
                if (asKV.Length == 2 && asKV[0].Trim() == CookieName && m_Sessions.TryGetValue(asKV[1].Trim(), out sUser))
                    return sUser;
            }
            return null;
        }

        //------------------------ SOAP ENVELOPES -----------------------------

        private static XmlElement SoapBody(XmlDocument _Doc) {
            XmlElement xEnv = (XmlElement)_Doc.AppendChild(_Doc.CreateElement("soap", "Envelope", SoapNs));
            xEnv.SetAttribute("xmlns:xsi", XsiNs);
            xEnv.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            return (XmlElement)xEnv.AppendChild(_Doc.CreateElement("soap", "Body", SoapNs));
        }

        private static string Envelope(string _sOp, Reply _Reply) {
            XmlDocument doc = new XmlDocument();
            XmlElement xBody = SoapBody(doc);
            XmlElement xResp = (XmlElement)xBody.AppendChild(doc.CreateElement(_sOp + "Response", ApiNs));
            XmlElement xResult = (XmlElement)xResp.AppendChild(doc.CreateElement(_sOp + "Result", ApiNs));
            xResult.AppendChild(doc.ImportNode(_Reply.Result, true));
            return Write(doc);
        }

        private static string Fault(string _sMessage, string _sCode = "soap:Client") {
            XmlDocument doc = new XmlDocument();
            XmlElement xFault = (XmlElement)SoapBody(doc).AppendChild(doc.CreateElement("soap", "Fault", SoapNs));
            xFault.AppendChild(doc.CreateElement("faultcode")).InnerText = _sCode;
            xFault.AppendChild(doc.CreateElement("faultstring")).InnerText = _sMessage;
            return Write(doc);
        }

        private static string Write(XmlDocument _Doc) {
            using (MemoryStream ms = new MemoryStream()) {
                using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                    _Doc.Save(w);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private class Reply {
            public readonly XmlDocument Doc = new XmlDocument();
            public readonly XmlElement Result, Response;
            public string Cookie;
            public Reply(bool _bSuccess) {
                Result = (XmlElement)Doc.AppendChild(Doc.CreateElement("Result"));
                Response = Add(Result, "Response", null);
                Response.SetAttribute("success", _bSuccess ? "true" : "false");
            }
            public XmlElement Add(XmlElement _Parent, string _sName, string _sText) {
                XmlElement xE = (XmlElement)_Parent.AppendChild(Doc.CreateElement(_sName));
                if (_sText != null)
                    xE.InnerText = _sText;
                return xE;
            }
            public Reply Set(string _sName, string _sValue) {
                Response.SetAttribute(_sName, _sValue);
                return this;
            }
        }

        private static Reply Refuse(string _sMessage) {
            return new Reply(false).Set("error_message", _sMessage);
        }

        private static Reply RefusePost(string _sCode, string _sMessage, string _sInner) {
            return Refuse(_sMessage).Set("error_code", _sCode).Set("inner_message", _sInner);
        }

        //------------------------ REQUEST PARAMETERS -----------------------------

        private static XmlElement Param(XmlElement _Op, string _sName) {
            foreach (XmlNode xN in _Op.ChildNodes)
                if (xN is XmlElement && xN.LocalName == _sName)
                    return ((XmlElement)xN).GetAttribute("nil", XsiNs) == "true" ? null : (XmlElement)xN;
            return null;
        }

        private static string Str(XmlElement _Op, string _sName) {
            XmlElement xE = Param(_Op, _sName);
            return xE == null ? null : xE.InnerText;
        }

        private static long Long(XmlElement _Op, string _sName) {
            string s = Str(_Op, _sName);
            return string.IsNullOrWhiteSpace(s) ? 0 : long.Parse(s.Trim(), Inv);
        }

        private static int Int(XmlElement _Op, string _sName) { return (int)Long(_Op, _sName); }

        private static byte[] Bytes(XmlElement _Op, string _sName) {
            string s = Str(_Op, _sName);
            return s == null ? null : Convert.FromBase64String(s.Trim());
        }

        private static string[] Strs(XmlElement _Op, string _sName) {
            XmlElement xE = Param(_Op, _sName);
            if (xE == null)
                return null;
            List<string> list = new List<string>();
            foreach (XmlNode xN in xE.ChildNodes)
                if (xN is XmlElement)
                    list.Add(((XmlElement)xN).GetAttribute("nil", XsiNs) == "true" ? null : xN.InnerText);
            return list.ToArray();
        }

        //------------------------ OPERATIONS -----------------------------

        private Reply Dispatch(XmlElement _Op, string _sUser) {
            string sOp = _Op.LocalName;
            switch (sOp) {
                case "Login": return Login(Str(_Op, "Username"), Str(_Op, "Password"));
                case "GetSystemOptions2": return GetSystemOptions();
                case "GetTemplates": return GetTemplates();
                case "GetBackgrounds": return GetBackgrounds();
                case "GetBackgroundForms": return GetBackgroundForms(Str(_Op, "_sBackgroundName"));
                case "GetMailingPrice": return GetMailingPrice(Int(_Op, "postingFlags"), Strs(_Op, "asAddress"), Strs(_Op, "aPages"));
            }
            bool bPost = sOp == "PostLetterWithCustomData2" || sOp == "PostMailMergeLetter2" || sOp == "RelayLetter4";
            bool bSession = bPost || sOp == "RelayMessage" || sOp == "RunReport" || sOp == "GetUserPricing" || sOp == "GetPreviewForm";
            if (!bSession)
                return null;
            if (_sUser == null)
                return bPost ? RefusePost("NotLoggedIn", "Not logged in", "Log in before posting") : Refuse("Not logged in");
            switch (sOp) {
                case "GetUserPricing": return GetUserPricing(_sUser, Str(_Op, "strOutputName"));
                case "GetPreviewForm": return GetPreviewForm(Bytes(_Op, "_LetterData"), Str(_Op, "_sTemplateName"));
                case "RelayMessage": return RelayMessage(Int(_Op, "_MessageType"), Strs(_Op, "_asMessageStrings"));
                case "RunReport": return RunReport(_sUser, Str(_Op, "sReportName"), Str(_Op, "sFromDate"), Str(_Op, "sToDate"));
            }
            // the three posts
            XmlElement xTemplate = Template(Str(_Op, "_sTemplateName"));
            if (xTemplate == null)
                return RefusePost("InvalidValue", "Unknown template", "Template '" + Str(_Op, "_sTemplateName") + "' is not known");
            byte[] pdf = Bytes(_Op, "_LetterData");
            if (sOp == "PostMailMergeLetter2")
                return PostMailMerge(_sUser, _Op, pdf, Bytes(_Op, "_AddressData"));
            if (pdf == null || pdf.Length == 0)
                return RefusePost("InvalidValue", "Empty letter", "The letter's PDF is empty");
            Reply refusal;
            int pages = Pages(pdf, out refusal);
            if (refusal != null)
                return refusal;
            if (sOp == "RelayLetter4") {
                XmlElement xRelay = Store("relay", _sUser, null, xTemplate, Int(_Op, "_RelayFlags"), Str(_Op, "_sSubmitCode"), pdf, null);
                xRelay.SetAttribute("pages", pages.ToString(Inv));
                xRelay.SetAttribute("combinehash", Long(_Op, "_CombineHash").ToString(Inv));
                AddChildren(xRelay, "original", Strs(_Op, "_asOriginalData"));
                AddChildren(xRelay, "insertref", Strs(_Op, "_InsertRefs"));
                return Saved(xRelay);
            }
            int flags = Int(_Op, "_PostFlags");
            int sheets = (flags & Simplex) != 0 ? pages : (pages + 1) / 2;
            int maxSheets;
            int.TryParse(xTemplate.GetAttribute("maxsheets"), out maxSheets);
            if (maxSheets > 0 && sheets > maxSheets)
                return RefusePost("TooManySheets", "Too many sheets", string.Format(Inv, "{0} sheets, the template allows {1}", sheets, maxSheets)).Set("warning", "true");
            XmlElement xItem = Store("letter", _sUser, Str(_Op, "_sLetterName"), xTemplate, flags, Str(_Op, "_sSubmitCode"), pdf, null);
            xItem.SetAttribute("pages", pages.ToString(Inv));
            xItem.SetAttribute("supplements", Int(_Op, "_Supplements").ToString(Inv));
            xItem.SetAttribute("prescannedaddress", Str(_Op, "_sPrescannedAddress") ?? "");
            AddChildren(xItem, "custom", Strs(_Op, "_asCustomData"));
            return Saved(xItem).Set("pages", pages.ToString(Inv));
        }

        private Reply Login(string _sUser, string _sPassword) {
            XmlElement xUser = User(_sUser);
            if (xUser == null || _sPassword == null || xUser.GetAttribute("password") != _sPassword)
                return Refuse("Invalid username or password");
            Reply reply = new Reply(true);
            XmlElement xOptions = (XmlElement)m_Data.DocumentElement.SelectSingleNode("options");
            if (xOptions != null && xOptions.HasAttribute("ClientOptions"))
                reply.Set("ClientOptions", xOptions.GetAttribute("ClientOptions"));
            if (xUser.GetAttribute("smtp") != "")
                reply.Set("SmtpMail", Convert.ToBase64String(Encoding.UTF8.GetBytes(xUser.GetAttribute("smtp") + "?" + xUser.GetAttribute("email"))));
            reply.Cookie = Guid.NewGuid().ToString();
            m_Sessions[reply.Cookie] = xUser.GetAttribute("name");
            return reply;
        }

        private Reply GetSystemOptions() {
            Reply reply = new Reply(true);
            XmlElement xOptions = reply.Add(reply.Response, "Options", null);
            XmlElement xData = (XmlElement)m_Data.DocumentElement.SelectSingleNode("options");
            if (xData != null)
                foreach (XmlAttribute xA in xData.Attributes)
                    xOptions.SetAttribute(xA.Name, xA.Value);
            return reply;
        }

        private Reply GetTemplates() {
            Reply reply = new Reply(true);
            foreach (XmlElement xT in m_Data.DocumentElement.SelectNodes("template"))
                reply.Response.AppendChild(reply.Doc.ImportNode(xT, false));
            return reply;
        }

        private Reply GetBackgrounds() {
            Reply reply = new Reply(true);
            foreach (XmlElement xB in m_Data.DocumentElement.SelectNodes("background")) {
                XmlElement xOut = (XmlElement)reply.Response.AppendChild(reply.Doc.ImportNode(xB, false));
                AddForms(reply, xOut, xB);
            }
            return reply;
        }

        private Reply GetBackgroundForms(string _sName) {
            XmlElement xB = Background(_sName);
            if (xB == null)
                return Refuse("Background '" + _sName + "' is not known");
            Reply reply = new Reply(true).Set("frontcontinues", xB.GetAttribute("frontcontinues"));
            AddForms(reply, reply.Response, xB);
            return reply;
        }

        // adds FrontSheet / ContinuationSheet for the files the background names (a missing file ends in a soap:Server fault)
        private void AddForms(Reply _Reply, XmlElement _Parent, XmlElement _Background) {
            string[,] forms = { { "front", "FrontSheet" }, { "continuation", "ContinuationSheet" } };
            for (int i = 0; i < 2; i++) {
                string sFile = _Background.GetAttribute(forms[i, 0]);
                if (sFile != "")
                    _Reply.Add(_Parent, forms[i, 1], Convert.ToBase64String(File.ReadAllBytes(Path.Combine(m_sDataFolder, sFile))));
            }
        }

        private Reply GetMailingPrice(int _Flags, string[] _asAddress, string[] _asPages) {
            XmlElement xRates = (XmlElement)m_Data.DocumentElement.SelectSingleNode("rates");
            if (xRates == null)
                return Refuse("No rates are set");
            int letters = 0;
            foreach (string s in _asAddress ?? new string[0])
                if (!string.IsNullOrWhiteSpace(s))
                    letters++;
            int colourPages = _asPages != null && _asPages.Length > 0 ? int.Parse(_asPages[0], Inv) : 0;
            int bwPages = _asPages != null && _asPages.Length > 1 ? int.Parse(_asPages[1], Inv) : 0;
            decimal each = Rate(xRates, "letter") + ((_Flags & FirstClass) != 0 ? Rate(xRates, "firstclass") : 0m)
                         + colourPages * Rate(xRates, "colourpage") + bwPages * Rate(xRates, "page");
            return new Reply(true).Set("price", (each * Math.Max(letters, 1)).ToString("0.00", Inv));
        }

        private static decimal Rate(XmlElement _Rates, string _sName) {
            string s = _Rates.GetAttribute(_sName);
            return s == "" ? 0m : decimal.Parse(s, Inv);
        }

        private Reply GetUserPricing(string _sUser, string _sOutput) {
            Reply reply = new Reply(true);
            XmlElement xPrice = reply.Add(reply.Response, "UserPrice", null);
            foreach (XmlElement xP in User(_sUser).SelectNodes("price"))
                if (xP.GetAttribute("output") == _sOutput)
                    xPrice.SetAttribute(xP.GetAttribute("band"), xP.GetAttribute("value"));
            return reply;
        }

        private Reply GetPreviewForm(byte[] _Letter, string _sTemplate) {
            XmlElement xTemplate = Template(_sTemplate);
            if (xTemplate == null)
                return Refuse("Template '" + _sTemplate + "' is not known");
            if (_Letter == null || _Letter.Length == 0)
                return Refuse("The letter's PDF is empty");
            XmlElement xB = Background(xTemplate.GetAttribute("background"));
            string sFront = xB == null || xB.GetAttribute("front") == "" ? null : Path.Combine(m_sDataFolder, xB.GetAttribute("front"));
            PdfReader letter = new PdfReader(_Letter);
            using (MemoryStream ms = new MemoryStream()) {
                Document doc = new Document(letter.GetPageSizeWithRotation(1));
                PdfWriter writer = PdfWriter.GetInstance(doc, ms);
                doc.Open();
                PdfContentByte cb = writer.DirectContent;
                if (sFront != null)
                    cb.AddTemplate(writer.GetImportedPage(new PdfReader(File.ReadAllBytes(sFront)), 1), 0, 0);
                cb.AddTemplate(writer.GetImportedPage(letter, 1), 0, 0);
                doc.Close();
                Reply reply = new Reply(true);
                reply.Add(reply.Response, "form", Convert.ToBase64String(ms.ToArray()));
                return reply;
            }
        }

        private Reply PostMailMerge(string _sUser, XmlElement _Op, byte[] _Letter, byte[] _Addresses) {
            int count = 0;
            foreach (string sLine in Encoding.UTF8.GetString(_Addresses ?? new byte[0]).Split('\n'))
                if (sLine.Trim() != "")
                    count++;
            if (count == 0)
                return RefusePost("InvalidValue", "Empty address file", "The address data has no addresses");
            Reply refusal = null;
            int pages = _Letter == null || _Letter.Length == 0 ? 0 : Pages(_Letter, out refusal);
            if (refusal != null)
                return refusal;
            XmlElement xItem = Store("merge", _sUser, Str(_Op, "_sLetterName"), Template(Str(_Op, "_sTemplateName")), Int(_Op, "_PostFlags"),
                                     Str(_Op, "_sSubmitCode"), _Letter, _Addresses);
            xItem.SetAttribute("pages", pages.ToString(Inv));
            xItem.SetAttribute("count", count.ToString(Inv));
            return Saved(xItem).Set("count", count.ToString(Inv));
        }

        private static int Pages(byte[] _Pdf, out Reply _Refusal) {
            _Refusal = null;
            try {
                return new PdfReader(_Pdf).NumberOfPages;
            } catch (Exception x) {
                _Refusal = RefusePost("InvalidValue", "Unreadable letter", "The letter's PDF cannot be read: " + x.Message);
                return 0;
            }
        }

        private Reply RelayMessage(int _Type, string[] _asStrings) {
            if (_Type != 1)
                return Refuse(string.Format(Inv, "Message type {0} is not served", _Type));
            string sOriginator = _asStrings != null && _asStrings.Length > 0 ? _asStrings[0] : null;
            Reply reply = new Reply(true);
            foreach (XmlElement xR in m_Data.DocumentElement.SelectNodes("returned"))
                if (xR.GetAttribute("originator") == sOriginator)
                    reply.Add(reply.Response, "returned_letter", xR.GetAttribute("type") + "~" + xR.GetAttribute("id"));
            return reply;
        }

        private Reply RunReport(string _sUser, string _sName, string _sFrom, string _sTo) {
            DateTime from, to;
            if (!DateTime.TryParseExact(_sFrom, "yyyy-MM-dd", Inv, DateTimeStyles.None, out from)
             || !DateTime.TryParseExact(_sTo, "yyyy-MM-dd", Inv, DateTimeStyles.None, out to))
                return Refuse("Bad date '" + _sFrom + "' or '" + _sTo + "', expected yyyy-MM-dd");
            StringBuilder sb = new StringBuilder("id,date,kind,name,template,flags,submitcode\n");
            foreach (XmlElement xItem in m_Posted.DocumentElement.SelectNodes("item")) {
                DateTime posted = DateTime.ParseExact(xItem.GetAttribute("date"), "yyyy-MM-dd HH:mm:ss", Inv);
                if (xItem.GetAttribute("user") != _sUser || posted.Date < from || posted.Date > to)
                    continue;
                string[] asFields = { "id", "date", "kind", "name", "template", "flags", "submitcode" };
                for (int i = 0; i < asFields.Length; i++)
                    sb.Append(i == 0 ? "" : ",").Append(Csv(xItem.GetAttribute(asFields[i])));
                sb.Append('\n');
            }
            Reply reply = new Reply(true);
            reply.Add(reply.Response, "filedata", sb.ToString()).SetAttribute("name", _sName ?? "");
            return reply;
        }

        private static string Csv(string _s) {
            return _s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? _s : "\"" + _s.Replace("\"", "\"\"") + "\"";
        }

        //------------------------ DATA AND STORAGE -----------------------------

        private XmlElement Find(string _sElement, string _sAttribute, string _sValue) {
            if (_sValue == null)
                return null;
            foreach (XmlElement xE in m_Data.DocumentElement.SelectNodes(_sElement))
                if (xE.GetAttribute(_sAttribute) == _sValue)
                    return xE;
            return null;
        }

        private XmlElement User(string _sName) { return Find("user", "name", _sName); }
        private XmlElement Template(string _sTitle) { return Find("template", "title", _sTitle); }
        private XmlElement Background(string _sName) { return Find("background", "name", _sName); }

        private XmlElement Store(string _sKind, string _sUser, string _sName, XmlElement _Template, int _Flags, string _sSubmitCode,
                                 byte[] _Pdf, byte[] _Addresses) {
            int id = m_NextId++;
            Directory.CreateDirectory(PostedFolder);
            if (_Pdf != null && _Pdf.Length > 0)
                File.WriteAllBytes(Path.Combine(PostedFolder, id.ToString(Inv) + ".pdf"), _Pdf);
            if (_Addresses != null)
                File.WriteAllBytes(Path.Combine(PostedFolder, id.ToString(Inv) + ".addresses.txt"), _Addresses);
            XmlElement xItem = (XmlElement)m_Posted.DocumentElement.AppendChild(m_Posted.CreateElement("item"));
            xItem.SetAttribute("id", id.ToString(Inv));
            xItem.SetAttribute("kind", _sKind);
            xItem.SetAttribute("user", _sUser);
            xItem.SetAttribute("name", _sName ?? "");
            xItem.SetAttribute("template", _Template.GetAttribute("title"));
            xItem.SetAttribute("flags", _Flags.ToString(Inv));
            xItem.SetAttribute("submitcode", _sSubmitCode ?? "");
            xItem.SetAttribute("date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv));
            return xItem;
        }

        private static void AddChildren(XmlElement _Item, string _sName, string[] _asValues) {
            foreach (string s in _asValues ?? new string[0])
                _Item.AppendChild(_Item.OwnerDocument.CreateElement(_sName)).InnerText = s ?? "";
        }

        // saves posted.xml after a store and answers its id
        private Reply Saved(XmlElement _Item) {
            m_Posted.Save(Path.Combine(PostedFolder, "posted.xml"));
            return new Reply(true).Set("id", _Item.GetAttribute("id"));
        }

        //------------------------ PROGRAM -----------------------------

        public static void Main(string[] args) {
            int port = args.Length > 0 ? int.Parse(args[0], Inv) : 18090;
            string sData = args.Length > 1 ? args[1] : DefaultDataFolder();
            if (sData == null || !File.Exists(Path.Combine(sData, "data.xml"))) {
                Console.Error.WriteLine("usage: FenveviaWebServiceStandIn.exe PORT DATAFOLDER  (DATAFOLDER holds data.xml)");
                Environment.Exit(2);
            }
            WebServiceStandIn service = new WebServiceStandIn(sData);
            service.Start(port);
            Console.WriteLine("listening on http://127.0.0.1:{0}/webservice/api.asmx", port);
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => {
                if (Console.In.ReadLine() != null)   // Enter stops; a closed stdin does not
                    done.Set();
            }) { IsBackground = true }.Start();
            done.WaitOne();
            service.Stop();
        }

        // the folder "data" beside the project, found upwards from the exe (bin/Debug/net48/)
        private static string DefaultDataFolder() {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            for (; dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "data", "data.xml")))
                    return Path.Combine(dir.FullName, "data");
            return null;
        }
    }
}
