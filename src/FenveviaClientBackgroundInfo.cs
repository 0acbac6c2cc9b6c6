using System;
using System.Xml;
using Raldator.LibUtils;

namespace Raldator.ClientLibUtils {
    public class FenveviaClientBackgroundInfo : FenveviaBackgroundInfo {

        // The forms are the base64 PDFs that GetBackgroundForms answers; a <background> element
        // that carries them hands them on to the base class.
        public FenveviaClientBackgroundInfo(XmlNode xNode, int _OrganisationID)
            : base(((XmlElement)xNode).GetAttribute("name"), _OrganisationID) {
            XmlNode xForm = xNode.SelectSingleNode("FrontSheet");
            if (xForm != null)
                FrontSheet = xForm.InnerText;
            xForm = xNode.SelectSingleNode("ContinuationSheet");
            if (xForm != null)
                ContinuationSheet = xForm.InnerText;
        }
    }
}
