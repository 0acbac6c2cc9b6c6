/*
 * Tests client settings and helpers against config files under the product's data folders, which
 * the constructor prepares through TestFiles.Init. New GUID keys keep each test's values apart in
 * files that the tests share. The drop-config test round-trips a tree of folder configs through a
 * store, checks the encoded values, and then deletes the tree and checks that no key under the
 * deleted indexes remains. The other tests cover SMTP settings, client IDs, temp names, shortcuts,
 * the logger, template serialisation, and the string and flag extensions the settings rely on.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Raldator.LibUtils;
using Xunit;

namespace Raldator.ClientLibUtils.Tests
{
    public class SettingsTests
    {
        public SettingsTests()
        {
            TestFiles.Init();
        }

        /// <summary>
        /// The Harvester feature opens the drop client's config file, as
        /// EachFeatureOpensItsOwnConfigFile shows.
        /// </summary>
        private static FenveviaConfigSettings DropCfg()
        {
            return ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Harvester);
        }

        [Fact]
        public void EachFeatureOpensItsOwnConfigFile()
        {
            string sKey = Guid.NewGuid().ToString();
            ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Print)[sKey] = "shared";
            ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Print, true)[sKey] = "mine";
            ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.WebSvr)[sKey] = "drop";
            ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Pdf)[sKey] = "memory";

            // Print and OfficeIntegration share one file. Print with true writes the per-user
            // fenveviaPrintClient.config. WebSvr, Harvester and FtpSvr share the drop client's
            // file. Excel sees none of the values written here.
            Assert.Equal("shared", ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.OfficeIntegration)[sKey]);
            Assert.Equal("mine", new FenveviaConfigSettings(Path.Combine(ProductSettings.UserDataFolder, "fenveviaPrintClient.config"))[sKey]);
            Assert.Equal("drop", ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Harvester)[sKey]);
            Assert.Equal("drop", ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.FtpSvr)[sKey]);
            Assert.Equal("", ClientUtils.OpenClientConfigSettings(ProductSettings.Feature.Excel)[sKey]);
            // The drop client's file lives in the config subfolder of the common data folder.
            Assert.True(File.Exists(Path.Combine(ProductSettings.CommonDataFolder, "config", "fenveviaDropClient.config")));
        }

        [Fact]
        public void DropConfigSavesLoadsAndFindsItsChildren()
        {
            var cfg = DropCfg();
            var root = new FenveviaDropConfig(Guid.NewGuid().ToString("B")) { Title = "Root", Password = "pa55", Enabled = true };
            root.RootFolder = Path.Combine(TestFiles.Folder, "drop");
            // A child's root folder is its title under the parent's root. A's root is
            // RootFolder/A, and its posted folder is RootFolder/A/posted.
            var child = root.CreateChild("A");
            child.SplitType = FenveviaDropConfig.PdfSplitType.Keyword;
            child.SplitKeyword = "INVOICE";
            child.SplitRect = new System.Drawing.Rectangle(1, 2, 30, 40);
            child.NotifyFails = true;
            child.NotifyFailTime = 15;
            // A label child is given its inbox path directly.
            var label = root.CreateChild("L", "/in/box", FenveviaDropConfig.CfgType.Label);
            Assert.Equal(Path.Combine(root.RootFolder, "A", "posted"), child.PostedFolder);
            Assert.Equal(Path.Combine(root.RootFolder, "A"), child.RootFolder);
            Assert.Equal("/in/box", label.InboxFolder);

            FenveviaDropConfig.SaveAllConfigs(cfg, new[] { root, child, label });
            // The password is stored in an encoded form and comes back as typed when loaded.
            Assert.NotEqual("pa55", cfg[Path.Combine(root.Index, FenveviaDropConfig.KEY_PASSWORD)]);
            // The split setting packs type, keyword and rectangle with ~. The Keyword type is
            // stored as 2, and the rectangle as x,y,width,height. The notify setting packs the
            // flag and the time in the same way.
            Assert.Equal("2~INVOICE~1,2,30,40", cfg[Path.Combine(child.Index, FenveviaDropConfig.KEY_SPLITTYPE)]);
            Assert.Equal("True~15", cfg[Path.Combine(child.Index, FenveviaDropConfig.KEY_NOTIFYFAILS)]);

            var loaded = FenveviaDropConfig.LoadAllConfigs(DropCfg());
            // Loading keeps the saved order, with the root first.
            Assert.Equal(new[] { root.Index, child.Index, label.Index }, loaded.Select(c => c.Index));
            Assert.Equal("pa55", loaded[0].Password);
            Assert.True(loaded[0].Enabled);
            Assert.Equal(child.SplitRect, loaded[1].SplitRect);
            Assert.Equal("INVOICE", loaded[1].SplitKeyword);
            Assert.True(loaded[1].NotifyFails);
            Assert.Equal(15, loaded[1].NotifyFailTime);
            Assert.Equal(FenveviaDropConfig.CfgType.Label, loaded[2].ConfigType);
            // A label's node title is just its title. A folder child's node title adds its inbox
            // in brackets, and its ToString gives index, quoted title and root folder.
            Assert.Equal("L", loaded[2].ToNodeTitleString());
            Assert.Equal("A  :  [" + child.InboxFolder + "]", loaded[1].ToNodeTitleString());
            Assert.Equal(child.Index + " - 'A' - [" + child.RootFolder + "]", loaded[1].ToString());

            // GetChildren finds both children of the root, in saved order.
            Assert.Equal(new[] { child.Index, label.Index }, root.GetChildren(cfg).Select(c => c.Index));
            // Delete removes the root along with its children. The child's title then reads empty,
            // and no key under either index, written as index plus separator, is left in the file.
            root.Delete(cfg);
            Assert.Equal("", DropCfg()[Path.Combine(child.Index, FenveviaDropConfig.KEY_TITLE)]);
            string sDropFile = Path.Combine(ProductSettings.CommonDataFolder, "config", "fenveviaDropClient.config");
            Assert.DoesNotContain(root.Index + Path.DirectorySeparatorChar, File.ReadAllText(sDropFile));
            Assert.DoesNotContain(child.Index + Path.DirectorySeparatorChar, File.ReadAllText(sDropFile));

            // Saving an empty list is expected to leave no configs in the store.
            FenveviaDropConfig.SaveAllConfigs(cfg, new FenveviaDropConfig[0]);
            Assert.Empty(FenveviaDropConfig.LoadAllConfigs(DropCfg()));

            // Any store, not only the drop client's file, is searched for children.
            var other = new FenveviaConfigSettings(TestFiles.NewPath(".config"));
            var exported = root.CreateChild("Exported child");
            FenveviaDropConfig.SaveAllConfigs(other, new[] { root, exported });
            Assert.Equal(new[] { exported.Index }, root.GetChildren(other).Select(c => c.Index));
            root.Delete(other);
            Assert.Equal("", other[Path.Combine(exported.Index, FenveviaDropConfig.KEY_TITLE)]);
        }

        [Fact]
        public void SmtpInfoClientIdAndFileNames()
        {
            var cfg = new FenveviaConfigSettings((string)null);
            cfg["SMTP server"] = "smtp.corp.example.org";
            // With no Email from set, From is built from the machine name and the server's last
            // two labels, example.org here. An Email from value then takes its place.
            FenveviaEmailInfo email = ClientUtils.GetSmtpInfo(cfg);
            Assert.Equal("smtp.corp.example.org", email.Server);
            Assert.Equal(Environment.MachineName + "@example.org", email.From);
            cfg["Email from"] = "me@x.com";
            Assert.Equal("me@x.com", ClientUtils.GetSmtpInfo(cfg).From);

            // The client ID is ~-separated: the product name, then "v" plus the version number,
            // then a field that starts with the host name.
            string[] asId = ClientUtils.GetClientIDString(ProductSettings.Feature.Print).Split('~');
            Assert.Equal(new[] { "FenveviaPrint", "v" + ClientUtils.VERSION_NUMBER }, asId.Take(2));
            Assert.StartsWith(System.Net.Dns.GetHostName(), asId[2]);

            string sTemp = ClientUtils.GetLocalUserTempFileName(".jpg");
            Assert.Equal(Path.Combine(ProductSettings.UserDataFolder, "tmp"), Path.GetDirectoryName(sTemp));
            Assert.EndsWith(".jpg", sTemp);
            // The extension checks ignore case and look only at the last extension, so a.pdf.doc
            // is not a PDF.
            Assert.True(ClientUtils.IsWordDoc("a.DOCX") && ClientUtils.IsWordDoc("b.rtf") && !ClientUtils.IsWordDoc("c.pdf"));
            Assert.True(ClientUtils.IsPdfDoc("a.PDF") && !ClientUtils.IsPdfDoc("a.pdf.doc"));
        }

        [Fact]
        public void ShortcutIsWrittenOrItsErrorCodeReturned()
        {
            string sLink = TestFiles.NewPath(".lnk");
            // A return of 0 means the shortcut was written as key=value lines. The target path
            // with a space is quoted, and the working directory is the target's folder. A folder
            // that does not exist gives a non-zero code rather than an exception.
            Assert.Equal(0, ClientUtils.CreateShortcut(sLink, "/opt/My App/app.exe", "-x"));
            string[] asLines = File.ReadAllLines(sLink);
            Assert.Contains("TargetPath=\"/opt/My App/app.exe\"", asLines);
            Assert.Contains("Arguments=-x", asLines);
            Assert.Contains("WorkingDirectory=/opt/My App", asLines);
            Assert.NotEqual(0, ClientUtils.CreateShortcut(Path.Combine(TestFiles.Folder, "missing", "x.lnk"), "/a.exe"));
        }

        [Fact]
        public void LoggerAppendsLinesAndHandsMessagesOverOnce()
        {
            string sLog = TestFiles.NewPath(".log");
            var logger = new FenveviaLogger(sLog);
            Assert.True(File.Exists(sLog));
            logger.AddMessage(FenveviaLogger.MessageType.Info, "started");
            // Each line is written as the type letter, ~, and the message with its format
            // arguments applied, so "{0} failed" with "job" becomes "job failed".
            logger.AddMessage(FenveviaLogger.MessageType.Error, "{0} failed", "job");
            // With no arguments given, the braces in the message are kept as written and not read
            // as a format item.
            logger.AddMessage(FenveviaLogger.MessageType.Info, "loaded config {3F2504E0-4F89-11D3-9A0C-0305E82C3301}");
            // GetMessages hands over the queued messages and empties the queue, so the second call
            // gets none.
            Assert.Equal(3, logger.GetMessages().Count);
            Assert.Empty(logger.GetMessages());
            string[] asLines = File.ReadAllLines(sLog);
            Assert.StartsWith("I~", asLines[0]);
            Assert.EndsWith("~started", asLines[0]);
            Assert.StartsWith("E~", asLines[1]);
            Assert.EndsWith("~job failed", asLines[1]);
            Assert.EndsWith("~loaded config {3F2504E0-4F89-11D3-9A0C-0305E82C3301}", asLines[2]);
        }

        [Fact]
        public void TemplateSerializesIntoTheUserDataFolder()
        {
            var xDoc = new XmlDocument();
            xDoc.LoadXml("<template title='T' id='7' background='B' envelope='C5' body='Hi' addressbox='1,2,3,4' maxsheets='3' flags='1'/>");
            // The second constructor argument sets OrganisationID. flags='1' sets LargeLetter and
            // leaves ForcePending false.
            var template = new FenveviaClientTemplateInfo(xDoc.DocumentElement, 7);
            Assert.Equal(7, template.OrganisationID);
            FenveviaClientTemplateInfo.Serialize(template, "last.template");
            var back = FenveviaClientTemplateInfo.Deserialize("last.template");
            Assert.Equal(new object[] { "T", 7, "B", "C5", "Hi", 3, true, false, new System.Drawing.Rectangle(1, 2, 3, 4) },
                new object[] { back.Title, back.ID, back.BackgroundName, back.EnvelopeName, back.Body, back.MaxSheets, back.LargeLetter, back.ForcePending, back.AddressBox });
            // Serialising null removes the named file from the user data folder, and Deserialize
            // then gives null.
            FenveviaClientTemplateInfo.Serialize(null, "last.template");
            Assert.False(File.Exists(Path.Combine(ProductSettings.UserDataFolder, "last.template")));
            Assert.Null(FenveviaClientTemplateInfo.Deserialize("last.template"));
        }

        [Fact]
        public void StringRulesThatTheSettingsRestOn()
        {
            // jsParseInt takes a leading integer after spaces, giving 12 from "12 min" and -3 from
            // " -3". It gives 0 for text that does not start with a number and for null.
            Assert.Equal(new[] { 12, -3, 0, 0 }, new[] { "12 min".jsParseInt(), " -3".jsParseInt(), "x1".jsParseInt(), ((string)null).jsParseInt() });
            // Left and Right split at the first ~, or at the last when the flag is true. With no
            // ~, Left gives the whole string and Right gives an empty one.
            Assert.Equal(new[] { "a", "b~c", "a~b", "c", "abc", "" },
                new[] { "a~b~c".Left('~', false), "a~b~c".Right('~', false), "a~b~c".Left('~', true), "a~b~c".Right('~', true), "abc".Left('~', false), "abc".Right('~', false) });
            // Left(n) clamps n: -1 gives an empty string, and 5 on a three-letter string gives all
            // of it.
            Assert.Equal(new[] { "", "ab", "abc" }, new[] { "abc".Left(-1), "abc".Left(2), "abc".Left(5) });
            Assert.True("HTTP://x".Begins("http") && "YES".IsTrue() && !"no".IsTrue() && !((string)null).IsTrue() && MyExtensions.IsEmpty(null));
            // SetFlag ORs a posting flag into an int, so 1 with Simplex gives 5. HasFlag then
            // finds FirstClass in 5 but not Colour.
            Assert.Equal(5, 1.SetFlag(DbaseUtils.PostingFlags.Simplex));
            Assert.True(5.HasFlag(DbaseUtils.PostingFlags.FirstClass) && !5.HasFlag(DbaseUtils.PostingFlags.Colour));
            Assert.Equal("", EncryptDecrypt.Encrypt(""));
            Assert.Equal("", EncryptDecrypt.Decrypt(""));

            var cfg = new FenveviaConfigSettings(TestFiles.NewPath(".config"));
            cfg["n"] = "x";
            // GetInt falls back to the default when the value is not a number. Setting a key to
            // null clears it, and it then reads as an empty string.
            Assert.Equal(7, cfg.GetInt("n", 7));
            cfg["n"] = null;
            Assert.Equal("", cfg["n"]);
        }
    }
}
