/*
 * Holds one client letter template, built either from raw strings or from the attributes of an XML
 * element, and gives a text summary of how letters using it are sent. The XML constructor reads
 * each attribute and passes it to the string constructor, which parses the id, the address box and
 * the optional numbers. Serialize and Deserialize store a single instance with BinaryFormatter in
 * a file under ProductSettings.UserDataFolder, so the class has to stay Serializable with
 * serializable members.
 */
using System;
using System.Runtime.Serialization;
using Raldator.LibUtils;
using System.Drawing;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Raldator.ClientLibUtils.Properties;

namespace Raldator.ClientLibUtils {
    [Serializable()]
    public class FenveviaClientTemplateInfo : FenveviaTemplateInfo {

        //------------------------ CONSTRUCTION -----------------------------

        public FenveviaClientTemplateInfo(string _sTitle, string _sTemplateID, int _OrganisationID, string _sBackground,
                                     string _sEnvelopeName, string _sBody, string _sAddrBox,
                                     string _sMaxSheets, string _sFlags)
            : base( _sTitle, _OrganisationID) {
            // int.Parse throws on an empty or non-numeric id, and GetAttribute yields an empty
            // string for a missing attribute, so a template element without an id fails here.
            ID = int.Parse(_sTemplateID);
            BackgroundName = _sBackground;
			EnvelopeName = _sEnvelopeName;
            EnvelopeFlags = 0;
            Body = _sBody;

            //AddressBox
            string[] asAddrBox = _sAddrBox.Split(',');
            // The address box must be four comma-separated integers in x, y, width, height order:
            // "10,20,300,100" gives a 300 by 100 rectangle at (10,20). Fewer than four parts
            // throws IndexOutOfRangeException.
            AddressBox = new Rectangle(int.Parse(asAddrBox[0]),
                                       int.Parse(asAddrBox[1]),
                                       int.Parse(asAddrBox[2]),
                                       int.Parse(asAddrBox[3]));

            // Unlike the id, maxsheets and flags are optional: a missing or bad value leaves
            // MaxSheets and m_Flags at 0, because TryParse writes 0 on failure.
            int iMaxSheets = 0;
            int.TryParse(_sMaxSheets, out iMaxSheets);
            MaxSheets = iMaxSheets;
            int.TryParse(_sFlags, out m_Flags);
            m_bDetailsLoaded = true;
        }

        public FenveviaClientTemplateInfo(XmlNode xNode, int _OrganisationID)
            :this(((XmlElement)xNode).GetAttribute("title"),
                ((XmlElement)xNode).GetAttribute("id"),
                _OrganisationID,
                ((XmlElement)xNode).GetAttribute("background"),
                ((XmlElement)xNode).GetAttribute("envelope"),
                ((XmlElement)xNode).GetAttribute("body"),
                ((XmlElement)xNode).GetAttribute("addressbox"),
                ((XmlElement)xNode).GetAttribute("maxsheets"),
                ((XmlElement)xNode).GetAttribute("flags")) {
        }

        public int    EnvelopeFlags { get; protected set; }
        public Rectangle AddressBox { get; protected set; }

        /// <summary>
        /// The envelope and sheet-limit lines are always present; one extra line is added for
        /// LargeLetter and one for ForcePending, each joined with CR LF.
        /// </summary>
        public string GetDetails() {
            string sDetails = String.Format(Resources.ClientTemplate_Letter_Will_Be_Sent
                                          + " {0} "
                                          + Resources.ClientTemplate_Letter_Will_Be_Sent1, EnvelopeName);
            sDetails += "\r\n" + String.Format(Resources.ClientTemplate_Letter_Will_Be_Sent2 + " {0} ", MaxSheets);
            if (LargeLetter)
                sDetails += "\r\n" + Resources.ClientTemplate_Large_Letter_Costs;
            if (ForcePending)
                sDetails += "\r\n" + Resources.ClientTemplate_Sent_To_Pending_Queue;
            return sDetails;
        }

        /// <summary>
        /// Passing null deletes the stored file instead of writing, and File.Delete does not throw
        /// when the file is already gone. FileMode.Create overwrites any earlier copy.
        /// </summary>
        public static void Serialize(FenveviaClientTemplateInfo _CTI, string _sFilename) {
            IFormatter formatter = new BinaryFormatter();
            string sPath = Path.Combine(ProductSettings.UserDataFolder, _sFilename);
            if (_CTI!=null)
                using (FileStream stream = new FileStream(sPath, FileMode.Create, FileAccess.Write, FileShare.None)) {
                    formatter.Serialize(stream, _CTI);
                }
            else
                File.Delete(sPath);
        }
        /// <summary>
        /// Returns null when no file exists. A file that does not hold an instance of this class
        /// makes Deserialize or the cast throw.
        /// </summary>
        public static FenveviaClientTemplateInfo Deserialize(string _sFilename) {
            FenveviaClientTemplateInfo _CTI = null;
            string sPath = Path.Combine(ProductSettings.UserDataFolder, _sFilename);
            if (File.Exists(sPath)) {
                IFormatter formatter = new BinaryFormatter();
                using (FileStream stream = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    _CTI = (FenveviaClientTemplateInfo)formatter.Deserialize(stream);
                }
            }
            return _CTI;
        }
    }
}
