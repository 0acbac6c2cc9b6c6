/*
 * Integration tests run FenveviaWebApiWrapper, FenveviaBackgroundLogon and
 * FenveviaBackgroundPoster against a WebServiceStandIn on a loopback port. StandInFixture writes
 * data.xml and front.pdf into a fresh folder, picks a free port and starts the service, and xUnit
 * shares that one fixture across every test in WebServiceTests. Tests check what the service
 * recorded by reading posted/posted.xml through Posted and PostedCount. Posts pile up in the
 * shared fixture, so a test takes PostedCount before posting and indexes its own entries from
 * there. Wait turns the callback-based background classes into blocking calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Raldator.LibUtils;
using Raldator.Stubs;
using Xunit;

namespace Raldator.ClientLibUtils.Tests
{
    /// <summary>
    ///   Starts the web-service stand-in on a free local port with data made for the tests.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        /// <summary>
        /// Reading TestFiles here runs its static constructor first, which points ProductSettings'
        /// data folders into the temporary folder before any config is opened. NewPath("") gives a
        /// new path with no extension, used as a folder.
        /// </summary>
        public readonly string Url, DataFolder = TestFiles.NewPath("");
        private readonly WebServiceStandIn m_Service;

        public StandInFixture()
        {
            Directory.CreateDirectory(DataFolder);
            // One A4 page reading FRONTFORM; data.xml names it as the front form of background
            // Head, and the preview test expects that text.
            File.Copy(TestFiles.MakePdf("FRONTFORM"), Path.Combine(DataFolder, "front.pdf"));
            // The tests assert many of these values directly, such as ClientOptions 3,
            // minAddrLines 4, the Standard address box and maxsheets 2, the rates, and the
            // returned entry 1001 for alice. Edit them together with the tests.
            File.WriteAllText(Path.Combine(DataFolder, "data.xml"), @"<data>
  <options LDAPAuthentication='true' ClientOptions='3' minAddrLines='4' />
  <user name='alice' password='secret' smtp='smtp.mail.example.com' email='alice@example.com'>
    <price output='letters' band='FirstClass' value='0.85' />
  </user>
  <template title='Standard' id='1' background='Head' envelope='C5' body='' addressbox='50,120,250,80' maxsheets='2' flags='3' />
  <template title='Plain' id='2' background='' envelope='DL' body='' addressbox='0,0,0,0' maxsheets='0' flags='0' />
  <background name='Head' frontcontinues='true' front='front.pdf' />
  <rates letter='0.50' firstclass='0.20' page='0.10' colourpage='0.25' />
  <returned originator='alice' type='1' id='1001' />
</data>");
            // Binding port 0 makes the OS choose a free port. The listener is stopped so the
            // service can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Service = new WebServiceStandIn(DataFolder);
            m_Service.Start(port);
            Url = "http://127.0.0.1:" + port + "/webservice/api.asmx";
        }

        /// <summary>
        /// Builds a new wrapper with the fixture's Url and logs in on each call, so callers never
        /// share a session. A failed login fails the calling test.
        /// </summary>
        public FenveviaWebApiWrapper LoggedIn()
        {
            var api = new FenveviaWebApiWrapper(ProductSettings.Feature.Pdf, Url);
            Assert.True(api.Login("alice", "secret"));
            return api;
        }

        /// <summary>
        /// Reloads posted.xml on each call, so it sees posts made since the last read. The index
        /// counts the root's child nodes in recorded order.
        /// </summary>
        public XmlElement Posted(int _Index)
        {
            var xDoc = new XmlDocument();
            xDoc.Load(Path.Combine(DataFolder, "posted", "posted.xml"));
            return (XmlElement)xDoc.DocumentElement.ChildNodes[_Index];
        }

        /// <summary>
        /// Returns 0 before the service has written posted.xml. Otherwise it counts the root's
        /// children through the first entry's parent.
        /// </summary>
        public int PostedCount()
        {
            string sFile = Path.Combine(DataFolder, "posted", "posted.xml");
            return File.Exists(sFile) ? Posted(0).ParentNode.ChildNodes.Count : 0;
        }

        /// <summary>
        /// Stops the service. The data folder and its posted records stay on disk.
        /// </summary>
        public void Dispose()
        {
            m_Service.Stop();
        }
    }

    public class WebServiceTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture m_Svc;

        public WebServiceTests(StandInFixture _Svc)
        {
            m_Svc = _Svc;
        }

        /// <summary>
        /// _Start gets a completion callback that stores the result and signals the event. The test
        /// fails if no callback arrives within 60000 ms.
        /// </summary>
        private static T Wait<T>(Action<Action<T>> _Start)
        {
            T result = default(T);
            var done = new ManualResetEvent(false);
            _Start(r => { result = r; done.Set(); });
            Assert.True(done.WaitOne(60000));
            return result;
        }

        /// <summary>
        /// Logs in anew and fetches the templates. Single throws if no template, or more than one,
        /// has the title.
        /// </summary>
        private FenveviaClientTemplateInfo Template(string _sTitle)
        {
            return m_Svc.LoggedIn().GetTemplates().Single(t => t.Title == _sTitle);
        }

        [Fact]
        public void LoginTakesTheUrlAndTimeoutFromTheConfigAndRefusesAWrongPassword()
        {
            // The wrapper constructor below has no URL argument, so it reads "WebService URL" and
            // "Timeout" from the Print feature's config, which sits under the temporary user
            // folder.
            var cfg = ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Print);
            cfg["WebService URL"] = m_Svc.Url;
            cfg["Timeout"] = "30";
            var api = new FenveviaWebApiWrapper(ProductSettings.Feature.Print);
            Assert.Equal(m_Svc.Url, api.Url);
            Assert.Equal(30, api.Timeout);
            Assert.True(api.Login("alice", "secret"));
            Assert.True(api.LoggedIn);
            Assert.Equal(3, api.ClientOptions);
            Assert.Equal("smtp.mail.example.com", api.SmtpServer);
            Assert.Equal("alice@example.com", api.UserEmail);

            // A refused login throws rather than returning false, and it also clears LoggedIn from
            // the earlier successful login.
            var ex = Assert.Throws<WebException>(() => api.Login("alice", "wrong"));
            Assert.Equal("Invalid username or password", ex.Message);
            Assert.False(api.LoggedIn);
        }

        [Fact]
        public void OptionsTemplatesBackgroundsAndPricesComeFromTheService()
        {
            var api = m_Svc.LoggedIn();
            // LDAPAuthentication and MinAddressLines are read after this call and match the
            // options element in data.xml.
            api.GetSystemOptions();
            Assert.True(api.LDAPAuthentication);
            Assert.Equal(4, api.MinAddressLines);

            var templates = api.GetTemplates();
            // Templates come back in data.xml order, which is why templates[0] is Standard.
            Assert.Equal(new[] { "Standard", "Plain" }, templates.Select(t => t.Title));
            Assert.Equal(new System.Drawing.Rectangle(50, 120, 250, 80), templates[0].AddressBox);
            string sDetails = templates[0].GetDetails();
            Assert.Contains("C5", sDetails);
            // flags 3: the large letter and the pending queue lines follow the envelope and sheets lines
            Assert.Equal(4, sDetails.Split('\n').Length);
            // Plain has flags 0, so its details have only the envelope and sheets lines.
            Assert.Equal(2, templates[1].GetDetails().Split('\n').Length);

            var background = api.GetBackgrounds().Single();
            Assert.Equal("Head", background.Name);
            bool bContinues = false;
            // forms[0] is the front sheet named in the background list. Head has no second form,
            // so forms[1] is empty.
            string[] forms = api.GetBackgroundForms("Head", ref bContinues);
            Assert.True(bContinues);
            Assert.Equal(background.FrontSheet, forms[0]);
            Assert.Equal("", forms[1]);
            Assert.Throws<WebException>(() => api.GetBackgroundForms("None", ref bContinues));

            // 2 letters of 1 colour and 2 black pages, first class: 2 x (0.50 + 0.20 + 0.25 + 0.20)
            Assert.Equal("2.30", api.GetMailingPrice(true, true, false, new[] { "A, Town", "B, City" }, new[] { 1, 2 }, 0));
            // Taken from the user's price element, keyed by band within the output type.
            Assert.Equal(0.85m, api.GetUserPricing("letters")["FirstClass"]);

            string sPreview = TestFiles.NewPath();
            // The preview is returned as base64 PDF bytes. The letter has "body" 300 points down
            // an A4 page, merged with the Standard template's Head front form.
            File.WriteAllBytes(sPreview, Convert.FromBase64String(api.GetPreviewForm(new FenveviaClientLetterInfo(TestFiles.MakePdf(iTextSharp.text.PageSize.A4, new object[] { "body", 100, 300 })), templates[0], 0)));
            Assert.Equal("FRONTFORM body", TestFiles.PageText(sPreview, 1));
            // A static helper that only builds the URL from a server name, with no service call.
            Assert.Equal("http://srv/webservice/api.asmx", FenveviaWebApiWrapper.WebserviceUrlFromServerName("srv"));
        }

        [Fact]
        public void PostsAreStoredAndRefusalsBecomePostLetterExceptions()
        {
            var api = m_Svc.LoggedIn();
            var letter = new FenveviaClientLetterInfo(TestFiles.MakePdf("one")) { SubmitCode = "S1" };
            int iBefore = m_Svc.PostedCount();
            // The posted record keeps the letter name, submit code and each custom value as a
            // custom element.
            api.PostLetterWithCustomData(letter, Template("Plain"), 1, "Mr X", new[] { "c1" });
            XmlElement xPosted = m_Svc.Posted(iBefore);
            Assert.Equal(letter.Name, xPosted.GetAttribute("name"));
            Assert.Equal("S1", xPosted.GetAttribute("submitcode"));
            Assert.Equal("c1", xPosted.SelectSingleNode("custom").InnerText);

            // Template id 9 is not in data.xml. The service's refusal comes back as a
            // FenveviaPostLetterException carrying its code, message and extra detail.
            var plex = Assert.Throws<FenveviaPostLetterException>(() => api.PostLetter2(letter, new FenveviaClientTemplateInfo("Nope", "9", 0, "", "", "", "0,0,0,0", "", ""), 0, ""));
            Assert.Equal(FenveviaPostLetterException.ErrorCodes.InvalidValue, plex.ErrorCode);
            Assert.Equal("Unknown template", plex.Message);
            Assert.Equal("Template 'Nope' is not known", plex.MoreInformation);
            Assert.False(plex.IsWarning);
            // Five one-page sheets against Standard's maxsheets of 2 give a TooManySheets refusal
            // flagged as a warning.
            plex = Assert.Throws<FenveviaPostLetterException>(() => api.PostLetter2(new FenveviaClientLetterInfo(TestFiles.MakePdf("1", "2", "3", "4", "5")), Template("Standard"), 0, ""));
            Assert.Equal("TooManySheets", plex.ErrorType);
            Assert.True(plex.IsWarning);

            // RunReport returns the report's text keyed by report name. A range of today includes
            // the post above, while tomorrow onward excludes it.
            string sReport = api.RunReport("letters.csv", DateTime.Today, DateTime.Today)["letters.csv"];
            Assert.Contains("," + letter.Name + ",Plain,1,S1", sReport);
            Assert.DoesNotContain(letter.Name, api.RunReport("letters.csv", DateTime.Today.AddDays(1), DateTime.Today.AddDays(2))["letters.csv"]);

            var anonymous = new FenveviaWebApiWrapper(ProductSettings.Feature.Pdf, m_Svc.Url);
            // The anonymous wrapper never logged in, so posting fails with NotLoggedIn.
            // Template("Plain") fetches the template through a separate logged-in wrapper.
            Assert.Equal("NotLoggedIn", Assert.Throws<FenveviaPostLetterException>(() => anonymous.PostLetter2(letter, Template("Plain"), 0, "")).ErrorType);
        }

        [Fact]
        public void MailMergeCountsAddressesAndRelayedLettersComeBack()
        {
            var api = m_Svc.LoggedIn();
            string sAddresses = TestFiles.NewPath(".csv");
            File.WriteAllText(sAddresses, "A,1 Road\nB,2 Road\n\nC,3 Road\n");
            // The CSV has four non-empty lines around one blank line, and the expected count of 3
            // shows the blank line is not counted.
            Assert.Equal(3, api.PostMailMergeLetter(null, sAddresses, Template("Plain"), 0, "M1"));

            var relay = new FenveviaLetterInfo(TestFiles.MakePdf("relay"), 1) { CombineHash = 42, SubmitCode = "R1" };
            int iBefore = m_Svc.PostedCount();
            api.RelayLetter(relay, Template("Plain"), 0, new[] { "orig" }, new[] { "ref" });
            // The relay record keeps the letter's CombineHash as the combinehash attribute.
            Assert.Equal("42", m_Svc.Posted(iBefore).GetAttribute("combinehash"));

            // Only the returned entry whose originator is alice comes back, and bob has none.
            FenveviaLetterInfo returned = api.GetReturnedRelayedLetters("alice").Single();
            Assert.Equal(1001, returned.LetterID);
            Assert.Equal(DbaseUtils.LetterReturnCodes.Returned, returned.ReturnCode);
            Assert.Empty(api.GetReturnedRelayedLetters("bob"));
        }

        [Fact]
        public void BackgroundLogonCallsBackWithTheOutcome()
        {
            var api = new FenveviaWebApiWrapper(ProductSettings.Feature.Pdf, m_Svc.Url);
            // The wrapper is not logged in beforehand. The logon reports success or failure
            // through the bool callback instead of throwing.
            Assert.True(Wait<bool>(f => new FenveviaBackgroundLogon("alice", "secret", api, false, b => f(b))));
            Assert.False(Wait<bool>(f => new FenveviaBackgroundLogon("alice", "bad", api, false, b => f(b))));
        }

        [Fact]
        public void BackgroundPosterPostsACopyWithAttachmentsAndChecksThePaper()
        {
            var api = m_Svc.LoggedIn();
            var letter = new FenveviaClientLetterInfo(TestFiles.MakePdf("letter"));
            var attachment = new FenveviaClientLetterInfo(TestFiles.MakePdf("a1", "a2"));
            int iBefore = m_Svc.PostedCount();
            // The callback's third argument is the error, which is null on success.
            FenveviaPostLetterException plex = Wait<FenveviaPostLetterException>(f =>
                new FenveviaBackgroundPoster(letter, Template("Plain"), new[] { attachment }, 0, "", null, api, (l, a, e) => f(e)));
            Assert.Null(plex);
            // The posted PDF has 3 pages, the letter's 1 plus the attachment's 2, while the
            // caller's file keeps its single page. So the attachment pages go onto a copy.
            Assert.Equal(3, TestFiles.PageCount(Path.Combine(m_Svc.DataFolder, "posted", m_Svc.Posted(iBefore).GetAttribute("id") + ".pdf")));
            Assert.Equal(1, TestFiles.PageCount(letter.PdfFileName));

            // One empty page of 612 by 792 points, which is not A4.
            var letterSize = new FenveviaClientLetterInfo(TestFiles.MakePdf(new iTextSharp.text.Rectangle(612, 792), new object[0]));
            plex = Wait<FenveviaPostLetterException>(f =>
                new FenveviaBackgroundPoster(letterSize, Template("Plain"), null, 0, "", null, api, (l, a, e) => f(e)));
            Assert.Equal(FenveviaPostLetterException.ErrorCodes.InvalidValue, plex.ErrorCode);
            // The refused post leaves the count at one more than before, so nothing was recorded
            // for it.
            Assert.Equal(iBefore + 1, m_Svc.PostedCount());
        }

        [Fact]
        public void BackgroundPosterPostsSplitLettersByIndexAndMailMerges()
        {
            var api = m_Svc.LoggedIn();
            // Three pages split two per letter give splits of 2 and 1 pages.
            var splits = new FenveviaClientLetterInfo(TestFiles.MakePdf("s1", "s2", "s3")).SplitPdfByPageCount(2);
            int iBefore = m_Svc.PostedCount();
            FenveviaPostLetterException plex = Wait<FenveviaPostLetterException>(f =>
                new FenveviaBackgroundPoster(splits, 1, Template("Plain"), null, 0, "", null, "B7", api, (s, i, a, e) => f(e)));
            Assert.Null(plex);
            Assert.Equal("B7", m_Svc.Posted(iBefore).GetAttribute("submitcode"));
            // Index 1 is the second split, which carries the batch submit code and the name
            // 000002.
            Assert.Equal("000002", m_Svc.Posted(iBefore).GetAttribute("name"));

            // Posted again with an attachment, e.g. a retry: the attachment is added to each post once.
            var attachment = new FenveviaClientLetterInfo(TestFiles.MakePdf("a1", "a2"));
            for (int i = 1; i <= 2; i++)
            {
                Assert.Null(Wait<FenveviaPostLetterException>(f =>
                    new FenveviaBackgroundPoster(splits, 1, Template("Plain"), new[] { attachment }, 0, "", null, "B7", api, (s, x, a, e) => f(e))));
                // Each repeat posts 3 pages, the split's 1 plus the attachment's 2, so earlier
                // posts of the same split do not stack attachments.
                Assert.Equal(3, TestFiles.PageCount(Path.Combine(m_Svc.DataFolder, "posted", m_Svc.Posted(iBefore + i).GetAttribute("id") + ".pdf")));
            }

            // Index 2 is past the two splits and is reported as SplitCaseCorrupted.
            plex = Wait<FenveviaPostLetterException>(f =>
                new FenveviaBackgroundPoster(splits, 2, Template("Plain"), null, 0, "", null, "B7", api, (s, i, a, e) => f(e)));
            Assert.Equal(FenveviaPostLetterException.ErrorCodes.SplitCaseCorrupted, plex.ErrorCode);

            string sAddresses = TestFiles.NewPath(".csv");
            File.WriteAllText(sAddresses, "A\nB\n");
            var merged = new FenveviaClientLetterInfo(TestFiles.MakePdf("m"));
            // The callback passes on the merged address count, or -1 if an error was reported.
            // With two addresses the expected count is 2.
            int iCount = Wait<int>(f => new FenveviaBackgroundPoster(merged, sAddresses, Template("Plain"), new[] { attachment }, 0, "M2", api,
                (l, a, c, file, code, e) => f(e == null ? c : -1)));
            Assert.Equal(2, iCount);
            // The caller's letter keeps its own pages.
            Assert.Equal(1, TestFiles.PageCount(merged.PdfFileName));
            Assert.Equal(1, merged.Pages);
        }
    }
}
