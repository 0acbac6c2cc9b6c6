namespace Raldator.ClientLibUtils.raldator_web_api {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="raldator_apiSoap", Namespace="http://www.raldator.net/")]
    public class raldator_api : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback LoginOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserPricingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMailingPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSystemOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSystemOptions2OperationCompleted;
        
        private System.Threading.SendOrPostCallback RunReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBackgroundsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBackgroundFormsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPreviewFormOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostLetterOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostLetter2OperationCompleted;
        
        private System.Threading.SendOrPostCallback PostLetterWithCustomDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostLetterWithCustomData2OperationCompleted;
        
        private System.Threading.SendOrPostCallback PostMailMergeLetterOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostMailMergeLetter2OperationCompleted;
        
        private System.Threading.SendOrPostCallback RelayLetterOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelayLetter2OperationCompleted;
        
        private System.Threading.SendOrPostCallback RelayLetter3OperationCompleted;
        
        private System.Threading.SendOrPostCallback RelayLetter4OperationCompleted;
        
        private System.Threading.SendOrPostCallback RelayMessageOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public raldator_api() {
            this.Url = global::Raldator.ClientLibUtils.Properties.Settings.Default.torleVex_raldator_web_api_raldator_api;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event LoginCompletedEventHandler LoginCompleted;
        
        /// <remarks/>
        public event GetUserPricingCompletedEventHandler GetUserPricingCompleted;
        
        /// <remarks/>
        public event GetMailingPriceCompletedEventHandler GetMailingPriceCompleted;
        
        /// <remarks/>
        public event GetSystemOptionsCompletedEventHandler GetSystemOptionsCompleted;
        
        /// <remarks/>
        public event GetSystemOptions2CompletedEventHandler GetSystemOptions2Completed;
        
        /// <remarks/>
        public event RunReportCompletedEventHandler RunReportCompleted;
        
        /// <remarks/>
        public event GetBackgroundsCompletedEventHandler GetBackgroundsCompleted;
        
        /// <remarks/>
        public event GetTemplatesCompletedEventHandler GetTemplatesCompleted;
        
        /// <remarks/>
        public event GetBackgroundFormsCompletedEventHandler GetBackgroundFormsCompleted;
        
        /// <remarks/>
        public event GetPreviewFormCompletedEventHandler GetPreviewFormCompleted;
        
        /// <remarks/>
        public event PostLetterCompletedEventHandler PostLetterCompleted;
        
        /// <remarks/>
        public event PostLetter2CompletedEventHandler PostLetter2Completed;
        
        /// <remarks/>
        public event PostLetterWithCustomDataCompletedEventHandler PostLetterWithCustomDataCompleted;
        
        /// <remarks/>
        public event PostLetterWithCustomData2CompletedEventHandler PostLetterWithCustomData2Completed;
        
        /// <remarks/>
        public event PostMailMergeLetterCompletedEventHandler PostMailMergeLetterCompleted;
        
        /// <remarks/>
        public event PostMailMergeLetter2CompletedEventHandler PostMailMergeLetter2Completed;
        
        /// <remarks/>
        public event RelayLetterCompletedEventHandler RelayLetterCompleted;
        
        /// <remarks/>
        public event RelayLetter2CompletedEventHandler RelayLetter2Completed;
        
        /// <remarks/>
        public event RelayLetter3CompletedEventHandler RelayLetter3Completed;
        
        /// <remarks/>
        public event RelayLetter4CompletedEventHandler RelayLetter4Completed;
        
        /// <remarks/>
        public event RelayMessageCompletedEventHandler RelayMessageCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/Login", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode Login(string Username, string Password) {
            object[] results = this.Invoke("Login", new object[] {
                        Username,
                        Password});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void LoginAsync(string Username, string Password) {
            this.LoginAsync(Username, Password, null);
        }
        
        /// <remarks/>
        public void LoginAsync(string Username, string Password, object userState) {
            if ((this.LoginOperationCompleted == null)) {
                this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
            }
            this.InvokeAsync("Login", new object[] {
                        Username,
                        Password}, this.LoginOperationCompleted, userState);
        }
        
        private void OnLoginOperationCompleted(object arg) {
            if ((this.LoginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCompleted(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetUserPricing", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetUserPricing(string strOutputName) {
            object[] results = this.Invoke("GetUserPricing", new object[] {
                        strOutputName});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserPricingAsync(string strOutputName) {
            this.GetUserPricingAsync(strOutputName, null);
        }
        
        /// <remarks/>
        public void GetUserPricingAsync(string strOutputName, object userState) {
            if ((this.GetUserPricingOperationCompleted == null)) {
                this.GetUserPricingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserPricingOperationCompleted);
            }
            this.InvokeAsync("GetUserPricing", new object[] {
                        strOutputName}, this.GetUserPricingOperationCompleted, userState);
        }
        
        private void OnGetUserPricingOperationCompleted(object arg) {
            if ((this.GetUserPricingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserPricingCompleted(this, new GetUserPricingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetMailingPrice", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetMailingPrice(int postingFlags, string[] asAddress, int[] aPages, int paperSize) {
            object[] results = this.Invoke("GetMailingPrice", new object[] {
                        postingFlags,
                        asAddress,
                        aPages,
                        paperSize});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetMailingPriceAsync(int postingFlags, string[] asAddress, int[] aPages, int paperSize) {
            this.GetMailingPriceAsync(postingFlags, asAddress, aPages, paperSize, null);
        }
        
        /// <remarks/>
        public void GetMailingPriceAsync(int postingFlags, string[] asAddress, int[] aPages, int paperSize, object userState) {
            if ((this.GetMailingPriceOperationCompleted == null)) {
                this.GetMailingPriceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMailingPriceOperationCompleted);
            }
            this.InvokeAsync("GetMailingPrice", new object[] {
                        postingFlags,
                        asAddress,
                        aPages,
                        paperSize}, this.GetMailingPriceOperationCompleted, userState);
        }
        
        private void OnGetMailingPriceOperationCompleted(object arg) {
            if ((this.GetMailingPriceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMailingPriceCompleted(this, new GetMailingPriceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetSystemOptions", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetSystemOptions() {
            object[] results = this.Invoke("GetSystemOptions", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetSystemOptionsAsync() {
            this.GetSystemOptionsAsync(null);
        }
        
        /// <remarks/>
        public void GetSystemOptionsAsync(object userState) {
            if ((this.GetSystemOptionsOperationCompleted == null)) {
                this.GetSystemOptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSystemOptionsOperationCompleted);
            }
            this.InvokeAsync("GetSystemOptions", new object[0], this.GetSystemOptionsOperationCompleted, userState);
        }
        
        private void OnGetSystemOptionsOperationCompleted(object arg) {
            if ((this.GetSystemOptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSystemOptionsCompleted(this, new GetSystemOptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetSystemOptions2", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetSystemOptions2(string _sClientVersion) {
            object[] results = this.Invoke("GetSystemOptions2", new object[] {
                        _sClientVersion});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetSystemOptions2Async(string _sClientVersion) {
            this.GetSystemOptions2Async(_sClientVersion, null);
        }
        
        /// <remarks/>
        public void GetSystemOptions2Async(string _sClientVersion, object userState) {
            if ((this.GetSystemOptions2OperationCompleted == null)) {
                this.GetSystemOptions2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSystemOptions2OperationCompleted);
            }
            this.InvokeAsync("GetSystemOptions2", new object[] {
                        _sClientVersion}, this.GetSystemOptions2OperationCompleted, userState);
        }
        
        private void OnGetSystemOptions2OperationCompleted(object arg) {
            if ((this.GetSystemOptions2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSystemOptions2Completed(this, new GetSystemOptions2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/RunReport", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RunReport(string sReportName, string sFromDate, string sToDate, string sFormat) {
            object[] results = this.Invoke("RunReport", new object[] {
                        sReportName,
                        sFromDate,
                        sToDate,
                        sFormat});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void RunReportAsync(string sReportName, string sFromDate, string sToDate, string sFormat) {
            this.RunReportAsync(sReportName, sFromDate, sToDate, sFormat, null);
        }
        
        /// <remarks/>
        public void RunReportAsync(string sReportName, string sFromDate, string sToDate, string sFormat, object userState) {
            if ((this.RunReportOperationCompleted == null)) {
                this.RunReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunReportOperationCompleted);
            }
            this.InvokeAsync("RunReport", new object[] {
                        sReportName,
                        sFromDate,
                        sToDate,
                        sFormat}, this.RunReportOperationCompleted, userState);
        }
        
        private void OnRunReportOperationCompleted(object arg) {
            if ((this.RunReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunReportCompleted(this, new RunReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetBackgrounds", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetBackgrounds() {
            object[] results = this.Invoke("GetBackgrounds", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetBackgroundsAsync() {
            this.GetBackgroundsAsync(null);
        }
        
        /// <remarks/>
        public void GetBackgroundsAsync(object userState) {
            if ((this.GetBackgroundsOperationCompleted == null)) {
                this.GetBackgroundsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBackgroundsOperationCompleted);
            }
            this.InvokeAsync("GetBackgrounds", new object[0], this.GetBackgroundsOperationCompleted, userState);
        }
        
        private void OnGetBackgroundsOperationCompleted(object arg) {
            if ((this.GetBackgroundsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBackgroundsCompleted(this, new GetBackgroundsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetTemplates", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetTemplates() {
            object[] results = this.Invoke("GetTemplates", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetTemplatesAsync() {
            this.GetTemplatesAsync(null);
        }
        
        /// <remarks/>
        public void GetTemplatesAsync(object userState) {
            if ((this.GetTemplatesOperationCompleted == null)) {
                this.GetTemplatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTemplatesOperationCompleted);
            }
            this.InvokeAsync("GetTemplates", new object[0], this.GetTemplatesOperationCompleted, userState);
        }
        
        private void OnGetTemplatesOperationCompleted(object arg) {
            if ((this.GetTemplatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTemplatesCompleted(this, new GetTemplatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetBackgroundForms", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetBackgroundForms(string _sBackgroundName) {
            object[] results = this.Invoke("GetBackgroundForms", new object[] {
                        _sBackgroundName});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetBackgroundFormsAsync(string _sBackgroundName) {
            this.GetBackgroundFormsAsync(_sBackgroundName, null);
        }
        
        /// <remarks/>
        public void GetBackgroundFormsAsync(string _sBackgroundName, object userState) {
            if ((this.GetBackgroundFormsOperationCompleted == null)) {
                this.GetBackgroundFormsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBackgroundFormsOperationCompleted);
            }
            this.InvokeAsync("GetBackgroundForms", new object[] {
                        _sBackgroundName}, this.GetBackgroundFormsOperationCompleted, userState);
        }
        
        private void OnGetBackgroundFormsOperationCompleted(object arg) {
            if ((this.GetBackgroundFormsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBackgroundFormsCompleted(this, new GetBackgroundFormsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/GetPreviewForm", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetPreviewForm([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sTemplateName, int _Supplements, int _PostFlags) {
            object[] results = this.Invoke("GetPreviewForm", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void GetPreviewFormAsync(byte[] _LetterData, string _sTemplateName, int _Supplements, int _PostFlags) {
            this.GetPreviewFormAsync(_LetterData, _sTemplateName, _Supplements, _PostFlags, null);
        }
        
        /// <remarks/>
        public void GetPreviewFormAsync(byte[] _LetterData, string _sTemplateName, int _Supplements, int _PostFlags, object userState) {
            if ((this.GetPreviewFormOperationCompleted == null)) {
                this.GetPreviewFormOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPreviewFormOperationCompleted);
            }
            this.InvokeAsync("GetPreviewForm", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags}, this.GetPreviewFormOperationCompleted, userState);
        }
        
        private void OnGetPreviewFormOperationCompleted(object arg) {
            if ((this.GetPreviewFormCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPreviewFormCompleted(this, new GetPreviewFormCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/PostLetter", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode PostLetter([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sLetterName, string _sTemplateName, int _PostFlags) {
            object[] results = this.Invoke("PostLetter", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _PostFlags});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void PostLetterAsync(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _PostFlags) {
            this.PostLetterAsync(_LetterData, _sLetterName, _sTemplateName, _PostFlags, null);
        }
        
        /// <remarks/>
        public void PostLetterAsync(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _PostFlags, object userState) {
            if ((this.PostLetterOperationCompleted == null)) {
                this.PostLetterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostLetterOperationCompleted);
            }
            this.InvokeAsync("PostLetter", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _PostFlags}, this.PostLetterOperationCompleted, userState);
        }
        
        private void OnPostLetterOperationCompleted(object arg) {
            if ((this.PostLetterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostLetterCompleted(this, new PostLetterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/PostLetter2", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode PostLetter2([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress) {
            object[] results = this.Invoke("PostLetter2", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags,
                        _sPrescannedAddress});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void PostLetter2Async(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress) {
            this.PostLetter2Async(_LetterData, _sLetterName, _sTemplateName, _Supplements, _PostFlags, _sPrescannedAddress, null);
        }
        
        /// <remarks/>
        public void PostLetter2Async(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, object userState) {
            if ((this.PostLetter2OperationCompleted == null)) {
                this.PostLetter2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostLetter2OperationCompleted);
            }
            this.InvokeAsync("PostLetter2", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags,
                        _sPrescannedAddress}, this.PostLetter2OperationCompleted, userState);
        }
        
        private void OnPostLetter2OperationCompleted(object arg) {
            if ((this.PostLetter2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostLetter2Completed(this, new PostLetter2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/PostLetterWithCustomData", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode PostLetterWithCustomData([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, string[] _asCustomData) {
            object[] results = this.Invoke("PostLetterWithCustomData", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags,
                        _sPrescannedAddress,
                        _asCustomData});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void PostLetterWithCustomDataAsync(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, string[] _asCustomData) {
            this.PostLetterWithCustomDataAsync(_LetterData, _sLetterName, _sTemplateName, _Supplements, _PostFlags, _sPrescannedAddress, _asCustomData, null);
        }
        
        /// <remarks/>
        public void PostLetterWithCustomDataAsync(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, string[] _asCustomData, object userState) {
            if ((this.PostLetterWithCustomDataOperationCompleted == null)) {
                this.PostLetterWithCustomDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostLetterWithCustomDataOperationCompleted);
            }
            this.InvokeAsync("PostLetterWithCustomData", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags,
                        _sPrescannedAddress,
                        _asCustomData}, this.PostLetterWithCustomDataOperationCompleted, userState);
        }
        
        private void OnPostLetterWithCustomDataOperationCompleted(object arg) {
            if ((this.PostLetterWithCustomDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostLetterWithCustomDataCompleted(this, new PostLetterWithCustomDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/PostLetterWithCustomData2", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode PostLetterWithCustomData2([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, string[] _asCustomData, string _sSubmitCode) {
            object[] results = this.Invoke("PostLetterWithCustomData2", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags,
                        _sPrescannedAddress,
                        _asCustomData,
                        _sSubmitCode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void PostLetterWithCustomData2Async(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, string[] _asCustomData, string _sSubmitCode) {
            this.PostLetterWithCustomData2Async(_LetterData, _sLetterName, _sTemplateName, _Supplements, _PostFlags, _sPrescannedAddress, _asCustomData, _sSubmitCode, null);
        }
        
        /// <remarks/>
        public void PostLetterWithCustomData2Async(byte[] _LetterData, string _sLetterName, string _sTemplateName, int _Supplements, int _PostFlags, string _sPrescannedAddress, string[] _asCustomData, string _sSubmitCode, object userState) {
            if ((this.PostLetterWithCustomData2OperationCompleted == null)) {
                this.PostLetterWithCustomData2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostLetterWithCustomData2OperationCompleted);
            }
            this.InvokeAsync("PostLetterWithCustomData2", new object[] {
                        _LetterData,
                        _sLetterName,
                        _sTemplateName,
                        _Supplements,
                        _PostFlags,
                        _sPrescannedAddress,
                        _asCustomData,
                        _sSubmitCode}, this.PostLetterWithCustomData2OperationCompleted, userState);
        }
        
        private void OnPostLetterWithCustomData2OperationCompleted(object arg) {
            if ((this.PostLetterWithCustomData2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostLetterWithCustomData2Completed(this, new PostLetterWithCustomData2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/PostMailMergeLetter", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode PostMailMergeLetter([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _AddressData, string _sLetterName, string _sTemplateName, int _PostFlags) {
            object[] results = this.Invoke("PostMailMergeLetter", new object[] {
                        _LetterData,
                        _AddressData,
                        _sLetterName,
                        _sTemplateName,
                        _PostFlags});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void PostMailMergeLetterAsync(byte[] _LetterData, byte[] _AddressData, string _sLetterName, string _sTemplateName, int _PostFlags) {
            this.PostMailMergeLetterAsync(_LetterData, _AddressData, _sLetterName, _sTemplateName, _PostFlags, null);
        }
        
        /// <remarks/>
        public void PostMailMergeLetterAsync(byte[] _LetterData, byte[] _AddressData, string _sLetterName, string _sTemplateName, int _PostFlags, object userState) {
            if ((this.PostMailMergeLetterOperationCompleted == null)) {
                this.PostMailMergeLetterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostMailMergeLetterOperationCompleted);
            }
            this.InvokeAsync("PostMailMergeLetter", new object[] {
                        _LetterData,
                        _AddressData,
                        _sLetterName,
                        _sTemplateName,
                        _PostFlags}, this.PostMailMergeLetterOperationCompleted, userState);
        }
        
        private void OnPostMailMergeLetterOperationCompleted(object arg) {
            if ((this.PostMailMergeLetterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostMailMergeLetterCompleted(this, new PostMailMergeLetterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/PostMailMergeLetter2", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode PostMailMergeLetter2([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _AddressData, string _sLetterName, string _sTemplateName, int _PostFlags, string _sSubmitCode) {
            object[] results = this.Invoke("PostMailMergeLetter2", new object[] {
                        _LetterData,
                        _AddressData,
                        _sLetterName,
                        _sTemplateName,
                        _PostFlags,
                        _sSubmitCode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void PostMailMergeLetter2Async(byte[] _LetterData, byte[] _AddressData, string _sLetterName, string _sTemplateName, int _PostFlags, string _sSubmitCode) {
            this.PostMailMergeLetter2Async(_LetterData, _AddressData, _sLetterName, _sTemplateName, _PostFlags, _sSubmitCode, null);
        }
        
        /// <remarks/>
        public void PostMailMergeLetter2Async(byte[] _LetterData, byte[] _AddressData, string _sLetterName, string _sTemplateName, int _PostFlags, string _sSubmitCode, object userState) {
            if ((this.PostMailMergeLetter2OperationCompleted == null)) {
                this.PostMailMergeLetter2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostMailMergeLetter2OperationCompleted);
            }
            this.InvokeAsync("PostMailMergeLetter2", new object[] {
                        _LetterData,
                        _AddressData,
                        _sLetterName,
                        _sTemplateName,
                        _PostFlags,
                        _sSubmitCode}, this.PostMailMergeLetter2OperationCompleted, userState);
        }
        
        private void OnPostMailMergeLetter2OperationCompleted(object arg) {
            if ((this.PostMailMergeLetter2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostMailMergeLetter2Completed(this, new PostMailMergeLetter2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/RelayLetter", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RelayLetter([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sTemplateName, int _RelayFlags, string[] _asOriginalData) {
            object[] results = this.Invoke("RelayLetter", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _asOriginalData});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void RelayLetterAsync(byte[] _LetterData, string _sTemplateName, int _RelayFlags, string[] _asOriginalData) {
            this.RelayLetterAsync(_LetterData, _sTemplateName, _RelayFlags, _asOriginalData, null);
        }
        
        /// <remarks/>
        public void RelayLetterAsync(byte[] _LetterData, string _sTemplateName, int _RelayFlags, string[] _asOriginalData, object userState) {
            if ((this.RelayLetterOperationCompleted == null)) {
                this.RelayLetterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelayLetterOperationCompleted);
            }
            this.InvokeAsync("RelayLetter", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _asOriginalData}, this.RelayLetterOperationCompleted, userState);
        }
        
        private void OnRelayLetterOperationCompleted(object arg) {
            if ((this.RelayLetterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelayLetterCompleted(this, new RelayLetterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/RelayLetter2", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RelayLetter2([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData) {
            object[] results = this.Invoke("RelayLetter2", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _CombineHash,
                        _asOriginalData});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void RelayLetter2Async(byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData) {
            this.RelayLetter2Async(_LetterData, _sTemplateName, _RelayFlags, _CombineHash, _asOriginalData, null);
        }
        
        /// <remarks/>
        public void RelayLetter2Async(byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, object userState) {
            if ((this.RelayLetter2OperationCompleted == null)) {
                this.RelayLetter2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelayLetter2OperationCompleted);
            }
            this.InvokeAsync("RelayLetter2", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _CombineHash,
                        _asOriginalData}, this.RelayLetter2OperationCompleted, userState);
        }
        
        private void OnRelayLetter2OperationCompleted(object arg) {
            if ((this.RelayLetter2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelayLetter2Completed(this, new RelayLetter2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/RelayLetter3", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RelayLetter3([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, string[] _InsertRefs) {
            object[] results = this.Invoke("RelayLetter3", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _CombineHash,
                        _asOriginalData,
                        _InsertRefs});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void RelayLetter3Async(byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, string[] _InsertRefs) {
            this.RelayLetter3Async(_LetterData, _sTemplateName, _RelayFlags, _CombineHash, _asOriginalData, _InsertRefs, null);
        }
        
        /// <remarks/>
        public void RelayLetter3Async(byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, string[] _InsertRefs, object userState) {
            if ((this.RelayLetter3OperationCompleted == null)) {
                this.RelayLetter3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelayLetter3OperationCompleted);
            }
            this.InvokeAsync("RelayLetter3", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _CombineHash,
                        _asOriginalData,
                        _InsertRefs}, this.RelayLetter3OperationCompleted, userState);
        }
        
        private void OnRelayLetter3OperationCompleted(object arg) {
            if ((this.RelayLetter3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelayLetter3Completed(this, new RelayLetter3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/RelayLetter4", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RelayLetter4([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, string[] _InsertRefs, string _sSubmitCode) {
            object[] results = this.Invoke("RelayLetter4", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _CombineHash,
                        _asOriginalData,
                        _InsertRefs,
                        _sSubmitCode});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void RelayLetter4Async(byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, string[] _InsertRefs, string _sSubmitCode) {
            this.RelayLetter4Async(_LetterData, _sTemplateName, _RelayFlags, _CombineHash, _asOriginalData, _InsertRefs, _sSubmitCode, null);
        }
        
        /// <remarks/>
        public void RelayLetter4Async(byte[] _LetterData, string _sTemplateName, int _RelayFlags, long _CombineHash, string[] _asOriginalData, string[] _InsertRefs, string _sSubmitCode, object userState) {
            if ((this.RelayLetter4OperationCompleted == null)) {
                this.RelayLetter4OperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelayLetter4OperationCompleted);
            }
            this.InvokeAsync("RelayLetter4", new object[] {
                        _LetterData,
                        _sTemplateName,
                        _RelayFlags,
                        _CombineHash,
                        _asOriginalData,
                        _InsertRefs,
                        _sSubmitCode}, this.RelayLetter4OperationCompleted, userState);
        }
        
        private void OnRelayLetter4OperationCompleted(object arg) {
            if ((this.RelayLetter4Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelayLetter4Completed(this, new RelayLetter4CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.raldator.net/RelayMessage", RequestNamespace="http://www.raldator.net/", ResponseNamespace="http://www.raldator.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RelayMessage(int _MessageType, string[] _asMessageStrings, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] _MessageData) {
            object[] results = this.Invoke("RelayMessage", new object[] {
                        _MessageType,
                        _asMessageStrings,
                        _MessageData});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public void RelayMessageAsync(int _MessageType, string[] _asMessageStrings, byte[] _MessageData) {
            this.RelayMessageAsync(_MessageType, _asMessageStrings, _MessageData, null);
        }
        
        /// <remarks/>
        public void RelayMessageAsync(int _MessageType, string[] _asMessageStrings, byte[] _MessageData, object userState) {
            if ((this.RelayMessageOperationCompleted == null)) {
                this.RelayMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelayMessageOperationCompleted);
            }
            this.InvokeAsync("RelayMessage", new object[] {
                        _MessageType,
                        _asMessageStrings,
                        _MessageData}, this.RelayMessageOperationCompleted, userState);
        }
        
        private void OnRelayMessageOperationCompleted(object arg) {
            if ((this.RelayMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelayMessageCompleted(this, new RelayMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetUserPricingCompletedEventHandler(object sender, GetUserPricingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUserPricingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUserPricingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetMailingPriceCompletedEventHandler(object sender, GetMailingPriceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMailingPriceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMailingPriceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetSystemOptionsCompletedEventHandler(object sender, GetSystemOptionsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSystemOptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSystemOptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetSystemOptions2CompletedEventHandler(object sender, GetSystemOptions2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSystemOptions2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSystemOptions2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void RunReportCompletedEventHandler(object sender, RunReportCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RunReportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RunReportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetBackgroundsCompletedEventHandler(object sender, GetBackgroundsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetBackgroundsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBackgroundsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetTemplatesCompletedEventHandler(object sender, GetTemplatesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetTemplatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTemplatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetBackgroundFormsCompletedEventHandler(object sender, GetBackgroundFormsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetBackgroundFormsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBackgroundFormsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetPreviewFormCompletedEventHandler(object sender, GetPreviewFormCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPreviewFormCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPreviewFormCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void PostLetterCompletedEventHandler(object sender, PostLetterCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostLetterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostLetterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void PostLetter2CompletedEventHandler(object sender, PostLetter2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostLetter2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostLetter2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void PostLetterWithCustomDataCompletedEventHandler(object sender, PostLetterWithCustomDataCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostLetterWithCustomDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostLetterWithCustomDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void PostLetterWithCustomData2CompletedEventHandler(object sender, PostLetterWithCustomData2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostLetterWithCustomData2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostLetterWithCustomData2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void PostMailMergeLetterCompletedEventHandler(object sender, PostMailMergeLetterCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostMailMergeLetterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostMailMergeLetterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void PostMailMergeLetter2CompletedEventHandler(object sender, PostMailMergeLetter2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostMailMergeLetter2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostMailMergeLetter2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void RelayLetterCompletedEventHandler(object sender, RelayLetterCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RelayLetterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RelayLetterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void RelayLetter2CompletedEventHandler(object sender, RelayLetter2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RelayLetter2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RelayLetter2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void RelayLetter3CompletedEventHandler(object sender, RelayLetter3CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RelayLetter3CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RelayLetter3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void RelayLetter4CompletedEventHandler(object sender, RelayLetter4CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RelayLetter4CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RelayLetter4CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    public delegate void RelayMessageCompletedEventHandler(object sender, RelayMessageCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RelayMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RelayMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlNode Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
}
