/*
 * Holds the details of templates, backgrounds, addresses and mail settings as plain objects, and
 * loads control tool tips from a text file. Most properties have protected or private setters, so
 * outside code fixes them through the constructors; a template's large-letter and force-pending
 * options are bits of one flags field read through two properties.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Raldator.LibUtils
{
    /// <summary>
    /// The constructor sets only title, organisation and paper; ID, MaxSheets and m_Flags stay 0
    /// and the string properties null unless a derived class sets them.
    /// </summary>
    [Serializable]
    public class FenveviaTemplateInfo
    {
        // Bits of m_Flags, as the service sends them.
        public const int FLAG_LARGELETTER = 1;
        /// <summary>
        /// The bits combine: m_Flags = 3 makes both LargeLetter and ForcePending true, while 2
        /// makes only ForcePending true.
        /// </summary>
        public const int FLAG_FORCEPENDING = 2;

        protected int m_Flags;
        protected bool m_bDetailsLoaded;

        public FenveviaTemplateInfo(string _sTitle, int _OrganisationID)
        {
            Title = _sTitle;
            OrganisationID = _OrganisationID;
            // A template that names no paper is A4.
            Paper = new FenveviaPaperInfo(FenveviaPaperInfo.PaperSize.A4);
        }

        public string Title { get; protected set; }
        public int OrganisationID { get; protected set; }
        public int ID { get; protected set; }
        public string BackgroundName { get; protected set; }
        public string EnvelopeName { get; protected set; }
        public string Body { get; protected set; }
        public int MaxSheets { get; protected set; }
        public FenveviaPaperInfo Paper { get; protected set; }

        public bool LargeLetter
        {
            get { return (m_Flags & FLAG_LARGELETTER) != 0; }
        }

        public bool ForcePending
        {
            get { return (m_Flags & FLAG_FORCEPENDING) != 0; }
        }
    }

    public class FenveviaBackgroundInfo
    {
        public FenveviaBackgroundInfo(string _sName, int _OrganisationID)
        {
            Name = _sName;
            OrganisationID = _OrganisationID;
            FrontSheet = "";
            ContinuationSheet = "";
        }

        public string Name { get; protected set; }
        public int OrganisationID { get; protected set; }
        /// <summary>Base64 PDF laid under the first page; "" for none.</summary>
        public string FrontSheet { get; protected set; }
        /// <summary>Base64 PDF laid under the following sheets; "" for none.</summary>
        public string ContinuationSheet { get; protected set; }
    }

    public class FenveviaAddressInfo
    {
        public FenveviaAddressInfo(string _sAddress, int _ID, string _sPostcode, string _sCountry)
        {
            Address = _sAddress;
            ID = _ID;
            Postcode = _sPostcode;
            Country = _sCountry;
        }

        /// <summary>The address, one line a line.</summary>
        public string Address { get; private set; }
        public int ID { get; private set; }
        public string Postcode { get; private set; }
        public string Country { get; private set; }
    }

    public class FenveviaEmailInfo
    {
        public string Server { get; set; }
        public string From { get; set; }
    }

    /// <summary>
    ///   Tool tips read from a text file of "ControlName=tip text" lines.
    /// </summary>
    public class FenveviaTips
    {
        /// <summary>
        /// File.ReadAllLines throws when the file is missing. Lines without "=" are skipped, and
        /// each line splits at its first "=", so "btnOk = Save = exit" gives key "btnOk" and tip
        /// "Save = exit"; a control named twice keeps its last tip.
        /// </summary>
        public FenveviaTips(string _sFilename)
        {
            Tips = new Dictionary<string, string>();
            foreach (string sLine in File.ReadAllLines(_sFilename))
            {
                if (sLine.Contains("="))
                {
                    Tips[sLine.Left('=', false).Trim()] = sLine.Right('=', false).Trim();
                }
            }
        }

        /// <summary>
        /// Keys are matched with case, as the dictionary uses the default string comparer.
        /// </summary>
        public Dictionary<string, string> Tips { get; private set; }
    }
}
