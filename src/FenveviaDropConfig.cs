/*
 * Holds one drop-folder processing setting (folders, PDF split and merge options, XML processing
 * and notifications) and moves it to and from a FenveviaConfigSettings store. Save, Load and
 * Delete walk the same set of per-setting keys. LoadAllConfigs and SaveAllConfigs read and write
 * the "allconfigs" entry, a '~'-separated list of the indexes that exist. Settings form a tree
 * through ParentIndex: CreateChild derives a child with folders under its parent's root,
 * GetChildren finds children by loading every setting, and Delete removes a subtree, children
 * first. Folder keys left empty in the store fall back to RootFolder plus the key name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils
{
    /// <summary>
    /// One drop-folder setting, stored as flat keys of the form "&lt;Index&gt;\&lt;key&gt;" in a
    /// FenveviaConfigSettings store; ParentIndex links settings into a tree.
    /// </summary>
    public class FenveviaDropConfig
    {
        /// <summary>
        /// Each key is stored under the setting's Index through Path.Combine, so on Windows the
        /// title of index "{X}" is stored at "{X}\title". The folder key names also serve as
        /// default subfolder names in ReadFolderWithDefault and CreateChild.
        /// </summary>
        public const string KEY_TITLE = "title";
        public const string KEY_PARENT = "parent";
        public const string KEY_ENABLED = "enabled";
        public const string KEY_USERNAME = "username";
        public const string KEY_PASSWORD = "password";
        public const string KEY_TEMPLATE = "template";
        public const string KEY_ROOT = "root";
        public const string KEY_RECURSE = "recurse";
        public const string KEY_INBOX = "inbox";
        public const string KEY_POSTED = "posted";
        public const string KEY_FAILED = "failed";
        public const string KEY_LOGS = "logs";
        public const string KEY_DONE = "done";
        public const string KEY_CFGTYPE = "cfgtype";
        public const string KEY_SPLIT = "split";
        public const string KEY_SPLITTYPE = "splittype";
        public const string KEY_FIRSTCLASS = "firstclass";
        public const string KEY_COLOUR = "colour";
        public const string KEY_SIMPLEX = "simplex";
        public const string KEY_MERGETYPE = "mergetype";
        public const string KEY_MERGE = "merge";
        public const string KEY_XMLPROCESSTYPE = "xmlprocesstype";
        public const string KEY_XMLPROCESSFILE = "xmlprocessfile";
        public const string KEY_XMLPROCESS = "xmlprocess";
        public const string KEY_XMLPROCESSOUT = "xmlprocessout";
        public const string KEY_XMLPROCESSTIMES = "xmlprocesstimes";
        public const string KEY_NOTIFYFAILS = "notifyfails";
        public const string KEY_NOTIFYERRORS = "notifyerrors";
        public const string KEY_NOTIFYEMAIL = "notifyemail";

        /// <summary>
        /// Stored as its integer, followed by its parameters, in the "splittype" key; see Save and
        /// Load for the format.
        /// </summary>
        public enum PdfSplitType
        {
            None = 0,
            Count = 1,
            Keyword = 2,
        }

        public enum PdfMergeType
        {
            None = 0,
            CSVMatchingLetter = 1,
            CSVOnly = 2,
            XML = 3
        }

        public enum PdfXmlProcessType
        {
            None = 0,
            External = 1,
        }

        /// <summary>
        /// ToNodeTitleString shows Label settings by name only.
        /// </summary>
        public enum CfgType
        { 
            Config = 0,
            Label = 1,
        }

        /// <summary>
        /// Sets defaults for a setting that has not been loaded yet; the constructor writes nothing
        /// to a store. LoadAllConfigs calls Load right after construction, which replaces most of
        /// these values.
        /// </summary>
        public FenveviaDropConfig(string _sIndex, CfgType _type=CfgType.Config)
        {
            FenveviaTracer.Trace("(_sIndex='{0}')",_sIndex);
            Title = "New Config";
            Index = _sIndex;
            // The braced empty GUID marks a top-level setting; Load compares ParentIndex with this
            // exact text.
            ParentIndex = Guid.Empty.ToString("B");
            Enabled = false;
            Username = "";
            Password = "";
            TemplateName = Properties.Resources.DropConfig_Blank;
            // Load builds a child's default root from this same folder name.
            RootFolder = @"c:\" + ProductSettings.ProductName + " Drop Folder";
            RecurseInbox = false;
            InboxFolder = "";
            PostedFolder = "";
            FailedFolder = "";
            LogFolder = "";
            DoneFolder = "";
            ConfigType = _type;
            SplitType = PdfSplitType.None;
            SplitPages = 1;
            SplitKeyword = "";
            SplitRect = Rectangle.Empty;
            MergeType = PdfMergeType.None;
            MergeFolder = "";
            FirstClass = false;
            Colour = false;
            Simplex = false;
            XmlProcessType = PdfXmlProcessType.None;
            XmlProcessFile = "";
            XmlProcessFolder = "";
            XmlProcessOutFolder = "";
            XmlProcessTimeString = "";
            NotifyFails = false;
            NotifyFailTime = 5;
            NotifyEmail = "";
        }
        // -----------------------------------------------------------------
        // General Items
        //
        public string Title { get; set; }
        public string Index { get; protected set; }
        public string ParentIndex { get; protected set; }

        // -----------------------------------------------------------------
        // Scraper
        //
        public bool Enabled { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string TemplateName { get; set; }

        // -----------------------------------------------------------------
        // Inbox
        //
        public string RootFolder { get; set; }    //-- Root folder
        public bool RecurseInbox { get; set; }

        public string InboxFolder { get; set; }

        public string PostedFolder { get; set; }

        public string FailedFolder { get; set; }

        public string LogFolder { get; set; }

        public string DoneFolder { get; set; }

        // -----------------------------------------------------------------
        // Type
        public CfgType ConfigType { get; set; }

        // -----------------------------------------------------------------
        // Split
        //
        public string SplitFolder { get; set; }
        public PdfSplitType SplitType { get; set; }
        // Split - By Count
        public int SplitPages { get; set; }
        // Split - By Keyword
        public string SplitKeyword { get; set; }
        public Rectangle SplitRect { get; set; }

        // -----------------------------------------------------------------
        // Merge
        //
        public PdfMergeType MergeType { get; set; }
        public string MergeFolder { get; set; }
        public bool FirstClass { get; set; }
        public bool Colour { get; set; }
        public bool Simplex { get; set; }

        // -----------------------------------------------------------------
        // XML
        //
        public PdfXmlProcessType XmlProcessType { get; set; }
        public string XmlProcessFile { get; set; }
        public string XmlProcessFolder { get; set; }
        public string XmlProcessOutFolder { get; set; }
        public string XmlProcessTimeString { get; set; }

        // -----------------------------------------------------------------
        // Notifications
        //
        public bool NotifyFails { get; set; }
        /// <summary>
        /// Stored in one key together with NotifyFails; Load raises negative values to 0.
        /// </summary>
        public int NotifyFailTime { get; set; }
        public string NotifyEmail { get; set; }


        public FenveviaDropConfig DeepCopy()
        {
            // MemberwiseClone copies every field. All properties here are strings, bools, ints,
            // enums or a Rectangle, so setting a property on the copy leaves this instance
            // unchanged.
            FenveviaDropConfig _copy = (FenveviaDropConfig)this.MemberwiseClone();
            return _copy;
        }

        /// <summary>
        /// The child gets a new braced GUID as its Index and this Index as its ParentIndex; nothing
        /// is written to a store until Save. Example: with RootFolder "d:\drops" and title
        /// "Invoices", the child's root becomes "d:\drops\Invoices" and its posted folder
        /// "d:\drops\Invoices\posted".
        /// </summary>
        public FenveviaDropConfig CreateChild(string _sNewTitle, string _sNewInbox=null, CfgType _type=CfgType.Config)
        {
            FenveviaDropConfig _child = this.DeepCopy();

            _child.Title = _sNewTitle;
            _child.Index = Guid.NewGuid().ToString("B");
            _child.ParentIndex = this.Index;
            _child.ConfigType = _type;

            _child.RootFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle);
            // A non-empty _sNewInbox replaces the default inbox path; every other folder follows
            // the title-based layout.
            _child.InboxFolder = (_sNewInbox.NotEmpty()?_sNewInbox:System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_INBOX));
            _child.PostedFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_POSTED);
            _child.FailedFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_FAILED);
            _child.LogFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_LOGS);
            _child.DoneFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_DONE);

            _child.SplitFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_SPLIT);
            _child.MergeFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_MERGE);
            _child.XmlProcessFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_XMLPROCESS);
            _child.XmlProcessOutFolder = System.IO.Path.Combine(this.RootFolder, _sNewTitle, KEY_XMLPROCESSOUT);

            return _child;
        }

        /// <summary>
        /// Reads every field of the setting named by Index; Index itself comes from the constructor
        /// and is not read from the store. A stored type value that is not an integer makes
        /// Int32.Parse throw.
        /// </summary>
        public void Load(FenveviaConfigSettings _Cfg)
        {
            FenveviaTracer.Trace("()");

            //-- Load General
            this.Title = _Cfg[System.IO.Path.Combine(this.Index, KEY_TITLE)];
            // This value decides below whether an empty root gets a title-based default.
            this.ParentIndex = _Cfg[System.IO.Path.Combine(this.Index, KEY_PARENT)];
            this.Enabled = _Cfg[System.IO.Path.Combine(this.Index, KEY_ENABLED)].IsTrue();

            //-- User info
            this.Username = _Cfg[System.IO.Path.Combine(this.Index, KEY_USERNAME)];
            // Save stores the password through EncryptDecrypt.Encrypt, so this reverses what Save
            // wrote.
            this.Password = EncryptDecrypt.Decrypt(_Cfg[System.IO.Path.Combine(this.Index, KEY_PASSWORD)]);

            //-- Template Name
            this.TemplateName = _Cfg[System.IO.Path.Combine(this.Index, KEY_TEMPLATE)];

            //-- Inbox & folders
            var tmp = _Cfg[System.IO.Path.Combine(this.Index, KEY_ROOT)];
            // A stored root wins. Otherwise a child (ParentIndex not the braced empty GUID) gets
            // the default drop folder plus its Title, and a top-level setting keeps the RootFolder
            // it already had, which for a freshly constructed one is the constructor default.
            if (tmp.NotEmpty())
            {
                this.RootFolder = tmp;
            }
            else
            {
                if (this.ParentIndex != System.Guid.Empty.ToString("B"))
                {
                    this.RootFolder = System.IO.Path.Combine(@"c:\" + ProductSettings.ProductName + " Drop Folder", this.Title);
                }
            }
            this.RecurseInbox = _Cfg[System.IO.Path.Combine(this.Index, KEY_RECURSE)].IsTrue();
            // These fallbacks read RootFolder, so they must stay after the root is resolved above.
            // Example: root "d:\drops\Invoices" with an empty inbox key gives
            // "d:\drops\Invoices\inbox".
            this.InboxFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_INBOX);
            this.PostedFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_POSTED);
            this.FailedFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_FAILED);
            this.LogFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_LOGS);
            this.DoneFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_DONE);
            // Reset first, so a missing key gives Config whatever type the constructor was given.
            // The cast accepts any integer, even one with no named member.
            this.ConfigType = CfgType.Config;
            tmp = _Cfg[System.IO.Path.Combine(this.Index, KEY_CFGTYPE)];
            if (tmp.NotEmpty())
            {
                this.ConfigType = (CfgType)Int32.Parse(tmp);
            }

            //-- Split stuff
            this.SplitFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_SPLIT);
            // Defaults are set first, so any stored form that matches no branch leaves None, 1
            // page, no keyword and an empty rectangle.
            this.SplitType = PdfSplitType.None;
            this.SplitPages = 1;
            this.SplitKeyword = "";
            this.SplitRect = Rectangle.Empty;
            tmp = _Cfg[System.IO.Path.Combine(this.Index, KEY_SPLITTYPE)];
            // Save writes "0", "1~pages" or "2~keyword~left,top,width,height". "0" splits into one
            // part, so the length test keeps SplitType at None. "1~0" gives Count with SplitPages
            // raised to 1.
            var aTmp = tmp.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
            if (aTmp.Length > 1)
            {
                this.SplitType = (PdfSplitType)Int32.Parse(aTmp[0]);
                if (this.SplitType == PdfSplitType.Count)
                {
                    this.SplitPages = Math.Max(1, Int32.Parse(aTmp[1]));    // Ensure there are 1 or more
                }
                else if (this.SplitType == PdfSplitType.Keyword && aTmp.Length > 2)
                {
                    // A keyword stored empty, as in "2~~10,20,30,40", is dropped by
                    // RemoveEmptyEntries, leaving two parts: SplitType becomes Keyword, but the
                    // keyword and rectangle keep their empty defaults.
                    this.SplitKeyword = aTmp[1];
                    this.SplitRect = aTmp[2].MakeRectangle();
                }
            }

            //-- Merge stuff
            this.MergeType = PdfMergeType.None;
            tmp = _Cfg[System.IO.Path.Combine(this.Index, KEY_MERGETYPE)];
            if (tmp.NotEmpty())
            {
                this.MergeType = (PdfMergeType)Int32.Parse(tmp);
            }
            this.MergeFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_MERGE);
            this.FirstClass = _Cfg[System.IO.Path.Combine(this.Index, KEY_FIRSTCLASS)].IsTrue();
            this.Colour = _Cfg[System.IO.Path.Combine(this.Index, KEY_COLOUR)].IsTrue();
            this.Simplex = _Cfg[System.IO.Path.Combine(this.Index, KEY_SIMPLEX)].IsTrue();

            //-- XML Processing
            this.XmlProcessType = PdfXmlProcessType.None;
            tmp = _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSTYPE)];
            if (tmp.NotEmpty())
            {
                this.XmlProcessType = (PdfXmlProcessType)Int32.Parse(tmp);
            }
            this.XmlProcessFile = _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSFILE)];
            this.XmlProcessFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_XMLPROCESS);
            this.XmlProcessOutFolder = ReadFolderWithDefault(_Cfg, this.Index, KEY_XMLPROCESSOUT);
            this.XmlProcessTimeString = _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSTIMES)];

            //-- Notifications
            tmp = _Cfg[System.IO.Path.Combine(this.Index, KEY_NOTIFYFAILS)];
            // Save writes this key as the flag and the number joined by '~', for example "True~5".
            // Here the two sides are read back through the Left and Right helpers, and a negative
            // number is raised to 0.
            this.NotifyFails = (tmp.Left('~', false)).IsTrue();
            this.NotifyFailTime = Math.Max(0,(tmp.Right('~', false)).jsParseInt());
            this.NotifyEmail = _Cfg[System.IO.Path.Combine(this.Index, KEY_NOTIFYEMAIL)];

            FenveviaTracer.Trace("() - Loaded Configuration Configuration {0} [{1}]", this.Index, this.Title);
        }

        /// <summary>
        /// Writes every field under this Index. The "allconfigs" list is not touched here, so
        /// LoadAllConfigs finds the setting only after SaveAllConfigs includes it.
        /// </summary>
        public void Save(FenveviaConfigSettings _Cfg)
        {
            FenveviaTracer.Trace("()");
            //-- Save general
            _Cfg[System.IO.Path.Combine(this.Index, KEY_TITLE)] = this.Title;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_PARENT)] = this.ParentIndex;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_ENABLED)] = this.Enabled.ToString();

            //-- User info
            _Cfg[System.IO.Path.Combine(this.Index, KEY_USERNAME)] = this.Username;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_PASSWORD)] = EncryptDecrypt.Encrypt(this.Password);

            //-- Template Name
            _Cfg[System.IO.Path.Combine(this.Index, KEY_TEMPLATE)] = this.TemplateName;

            //-- Inbox & folders
            WriteFolder(_Cfg, this.Index, KEY_ROOT, this.RootFolder);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_RECURSE)] = this.RecurseInbox.ToString();
            WriteFolder(_Cfg, this.Index, KEY_INBOX, this.InboxFolder);
            WriteFolder(_Cfg, this.Index, KEY_POSTED, this.PostedFolder);
            WriteFolder(_Cfg, this.Index, KEY_FAILED, this.FailedFolder);
            WriteFolder(_Cfg, this.Index, KEY_LOGS, this.LogFolder);
            WriteFolder(_Cfg, this.Index, KEY_DONE, this.DoneFolder);
            // Enums are stored as their integer values, matching the Int32.Parse casts in Load.
            _Cfg[System.IO.Path.Combine(this.Index, KEY_CFGTYPE)] = ((int)this.ConfigType).ToString();

            //-- Split stuff
            WriteFolder(_Cfg, this.Index, KEY_SPLIT, this.SplitFolder);
            // Any type other than Count or Keyword is stored as "0", which Load reads back as
            // None.
            var sTypeVal = "0";
            if (this.SplitType == PdfSplitType.Count)
            {
                sTypeVal = string.Format("{0}~{1}", (int)this.SplitType, Math.Max(1, this.SplitPages));    // Ensure there are 1 or more
            }
            else if (this.SplitType == PdfSplitType.Keyword)
            {
                 // The rectangle follows the keyword as left,top,width,height, for example
                 // "2~PAGE~10,20,300,40".
                 sTypeVal = string.Format("{0}~{1}~{2},{3},{4},{5}",
                    (int)this.SplitType,
                    this.SplitKeyword,
                    this.SplitRect.Left,this.SplitRect.Top,this.SplitRect.Width,this.SplitRect.Height);
            }
            _Cfg[System.IO.Path.Combine(this.Index, KEY_SPLITTYPE)] = sTypeVal;

            //-- Merge stuff
            WriteFolder(_Cfg, this.Index, KEY_MERGE, this.MergeFolder);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_MERGETYPE)] = ((int)this.MergeType).ToString();
            _Cfg[System.IO.Path.Combine(this.Index, KEY_FIRSTCLASS)] = this.FirstClass.ToString();
            _Cfg[System.IO.Path.Combine(this.Index, KEY_COLOUR)] = this.Colour.ToString();
            _Cfg[System.IO.Path.Combine(this.Index, KEY_SIMPLEX)] = this.Simplex.ToString();

            //-- XML
            WriteFolder(_Cfg, this.Index, KEY_XMLPROCESS, this.XmlProcessFolder);
            WriteFolder(_Cfg, this.Index, KEY_XMLPROCESSOUT, this.XmlProcessOutFolder);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSFILE)] = this.XmlProcessFile;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSTIMES)] = this.XmlProcessTimeString;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSTYPE)] = ((int)this.XmlProcessType).ToString();

            //-- Notifications
            _Cfg[System.IO.Path.Combine(this.Index, KEY_NOTIFYFAILS)] = string.Format("{0}~{1}",this.NotifyFails,this.NotifyFailTime);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_NOTIFYEMAIL)] = this.NotifyEmail;

            FenveviaTracer.Trace("() - Saved Configuration Configuration {0} [{1}]", this.Index, this.Title);
        }

        /// <summary>
        /// Deletes all children first, recursively, then assigns null to each key that Save writes
        /// for this setting; what null does to a key is up to the store. The "allconfigs" list is
        /// left as it is and changes only when SaveAllConfigs rewrites it.
        /// </summary>
        public void Delete(FenveviaConfigSettings _Cfg)
        {
            FenveviaTracer.Trace("()");
            //-- Delete Children
            FenveviaDropConfig[] _children = this.GetChildren(_Cfg);
            foreach (FenveviaDropConfig _c in _children)
            {
                _c.Delete(_Cfg);
            }

            //-- Delete General
            _Cfg[System.IO.Path.Combine(this.Index, KEY_TITLE)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_PARENT)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_ENABLED)] = null;

            //-- Delete User info
            _Cfg[System.IO.Path.Combine(this.Index, KEY_USERNAME)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_PASSWORD)] = null;

            //-- Template Name
            _Cfg[System.IO.Path.Combine(this.Index, KEY_TEMPLATE)] = null;

            //-- Inbox & folders
            WriteFolder(_Cfg, this.Index, KEY_ROOT, null);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_RECURSE)] = null;
            WriteFolder(_Cfg, this.Index, KEY_INBOX, null);
            WriteFolder(_Cfg, this.Index, KEY_POSTED, null);
            WriteFolder(_Cfg, this.Index, KEY_FAILED, null);
            WriteFolder(_Cfg, this.Index, KEY_LOGS, null);
            WriteFolder(_Cfg, this.Index, KEY_DONE, null);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_CFGTYPE)] = null;

            //-- Split Stuff
            WriteFolder(_Cfg, this.Index, KEY_SPLIT, null);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_SPLITTYPE)] = null;

            //-- Merge stuff
            WriteFolder(_Cfg, this.Index, KEY_MERGE, null);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_MERGETYPE)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_FIRSTCLASS)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_COLOUR)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_SIMPLEX)] = null;

            //-- XML
            WriteFolder(_Cfg, this.Index, KEY_XMLPROCESS, null);
            WriteFolder(_Cfg, this.Index, KEY_XMLPROCESSOUT, null);
            _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSFILE)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSTIMES)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_XMLPROCESSTYPE)] = null;

            //-- Notifications
            _Cfg[System.IO.Path.Combine(this.Index, KEY_NOTIFYFAILS)] = null;
            _Cfg[System.IO.Path.Combine(this.Index, KEY_NOTIFYEMAIL)] = null;

            FenveviaTracer.Trace("() - Deleted Configuration {0} [{1}]", this.Index, this.Title);
        }

        /// <summary>
        /// Children are found by scanning every stored setting for a ParentIndex equal to this
        /// Index. The list is read from _Cfg.
        /// </summary>
        public FenveviaDropConfig[] GetChildren(FenveviaConfigSettings _Cfg)
        {
            var _results = new List<FenveviaDropConfig>();

            // Loads every setting in full, including decrypting passwords, so the cost grows with
            // the number of stored settings, not the number of children.
            var _cfgs = FenveviaDropConfig.LoadAllConfigs(_Cfg);
            foreach (var _c in _cfgs)
            {
                if (_c.ParentIndex == this.Index)
                {
                    _results.Add(_c);
                }
            }
            return _results.ToArray();
        }

        /// <summary>
        /// Returns the stored folder, or the current RootFolder joined with the key name when the
        /// stored value is empty, so RootFolder must be set before this is called.
        /// </summary>
        private string ReadFolderWithDefault(FenveviaConfigSettings _cfg, string _sConfigname, string _sKey)
        {
            string sValue = _cfg[System.IO.Path.Combine(_sConfigname, _sKey)];
            if (!sValue.NotEmpty())
            {
                return System.IO.Path.Combine(this.RootFolder, _sKey);
            }
            return sValue;
        }

        private void WriteFolder(FenveviaConfigSettings _cfg, string _sConfigname, string _sKey, string _sValue)
        {
            _cfg[System.IO.Path.Combine(_sConfigname, _sKey)] = _sValue;
        }

        /// <summary>
        /// "allconfigs" holds indexes separated by '~'; RemoveEmptyEntries makes a trailing or
        /// doubled separator harmless. Settings are constructed and loaded in list order, so an
        /// exception from any one of them ends the whole load.
        /// </summary>
        public static FenveviaDropConfig[] LoadAllConfigs(FenveviaConfigSettings _cfg)
        {
            FenveviaTracer.Trace("(_cfg={0})",_cfg);
            List<FenveviaDropConfig> _list = new List<FenveviaDropConfig>();

            //-- Get list of configs
            string _sConfigList = _cfg["allconfigs"];
            var _arList = _sConfigList.Split(new char[] { '~' }, StringSplitOptions.RemoveEmptyEntries);

            //-- Load each config
            foreach (string _sConfigName in _arList)
            {
                // Load overwrites the CfgType passed here with the stored type.
                var _newCfg = new FenveviaDropConfig(_sConfigName, CfgType.Config);
                _newCfg.Load(_cfg);
                _list.Add(_newCfg);
            }

            FenveviaTracer.Trace("() - returns {0} configs",_list.Count);
            return _list.ToArray();
        }

        /// <summary>
        /// Saves each setting in array order, then rewrites "allconfigs" with their indexes. A
        /// setting left out of the array drops out of the list, but its keys stay in the store.
        /// </summary>
        public static void SaveAllConfigs(FenveviaConfigSettings _cfg, FenveviaDropConfig[] _aConfigs)
        {
            FenveviaTracer.Trace("(_cfg={0})", _cfg);
            string _sConfigList = "";

            foreach (var _config in _aConfigs)
            {
                _config.Save(_cfg);

                _sConfigList += _config.Index + '~';
            }

            // The loop leaves a trailing '~', as in "{A}~{B}~", and this keeps all but the last
            // character.
            _cfg["allconfigs"] = _sConfigList.Left(_sConfigList.Length - 1);

            FenveviaTracer.Trace("() - saved {0} configs", _aConfigs.Length);
        }

        public override string ToString()
        {
            return string.Format("{0} - '{1}' - [{2}]", this.Index, this.Title, this.RootFolder);
        }

        public string ToTitleAndFolderString()
        {
            // Path.GetFileName returns an empty string for "\", so a title equal to "\" is shown
            // as is. Any other title shows only its last path segment, for example
            // "Clients\Invoices" becomes "Invoices", followed by the inbox folder in brackets.
            return ((Title.Is(@"\")?@"\":System.IO.Path.GetFileName(Title))) + "  :  [" + this.InboxFolder + "]";
        }

        public string ToNodeTitleString()
        {
            // Label settings show just the last segment of their title; every other type also
            // shows its inbox folder.
            if (this.ConfigType == CfgType.Label)
            {
                return System.IO.Path.GetFileName(Title);
            }
            return ToTitleAndFolderString();
        }






    }
}
