namespace eService.eScheduler.BackOrderDetails {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetBackOrderDetailsCompletedEventHandler(object sender, GetBackOrderDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public enum ComparisonExpressionTypeComparisonOperator {
        
        le,
        
        lt,
        
        ge,
        
        gt,
        
        ne,
        
        eq,
        
        like,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public enum LogicalExpressionTypeLogicalOperator {
        
        or,
        
        and,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public enum MessageMessageType {
        
        Error,
        
        Warning,
        
        Information,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.infor.com/businessinterface/BackOrderDetails", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        [System.Xml.Serialization.XmlEnumAttribute(":messageAdditionalHelpText")]
        messageAdditionalHelpText,
        
        [System.Xml.Serialization.XmlEnumAttribute(":messageAdditionalHelpURI")]
        messageAdditionalHelpURI,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BackOrderDetailsSoapBinding", Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class BackOrderDetailsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public BackOrderDetailsService() {
            this.Url = global::eService.eScheduler.Properties.Settings.Default.eService_eScheduler_BackOrderDetails_BackOrderDetailsService;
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
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://www.infor.com/businessinterface/BackOrderDetails", ResponseNamespace="http://www.infor.com/businessinterface/BackOrderDetails", Use=System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBackOrderDetailsResponse")]
        public GetBackOrderDetailsResponseType GetBackOrderDetails(GetBackOrderDetailsRequestType GetBackOrderDetailsRequest) {
            object[] results = this.Invoke("GetBackOrderDetails", new object[] {
                        GetBackOrderDetailsRequest});
            return ((GetBackOrderDetailsResponseType)(results[0]));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsRequestType {
        
        private GetBackOrderDetailsRequestTypeBackOrderDetails[] DataAreaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DataArea")]
        public GetBackOrderDetailsRequestTypeBackOrderDetails[] DataArea {
            get {
                return this.DataAreaField;
            }
            set {
                this.DataAreaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsRequestTypeBackOrderDetails {
        
        private string companyCodeField;
        
        private string orderNoField;
        
        private string segNoField;
        
        private string originField;
        
        private bool retXMLStructField;
        
        private bool retXMLStructFieldSpecified;
        
        private string sysLanguageField;
        
        private string dataLanguageField;
        
        /// <remarks/>
        public string companyCode {
            get {
                return this.companyCodeField;
            }
            set {
                this.companyCodeField = value;
            }
        }
        
        /// <remarks/>
        public string orderNo {
            get {
                return this.orderNoField;
            }
            set {
                this.orderNoField = value;
            }
        }
        
        /// <remarks/>
        public string segNo {
            get {
                return this.segNoField;
            }
            set {
                this.segNoField = value;
            }
        }
        
        /// <remarks/>
        public string origin {
            get {
                return this.originField;
            }
            set {
                this.originField = value;
            }
        }
        
        /// <remarks/>
        public bool retXMLStruct {
            get {
                return this.retXMLStructField;
            }
            set {
                this.retXMLStructField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool retXMLStructSpecified {
            get {
                return this.retXMLStructFieldSpecified;
            }
            set {
                this.retXMLStructFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string sysLanguage {
            get {
                return this.sysLanguageField;
            }
            set {
                this.sysLanguageField = value;
            }
        }
        
        /// <remarks/>
        public string dataLanguage {
            get {
                return this.dataLanguageField;
            }
            set {
                this.dataLanguageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsRequestTypeBackOrderDetailsOrderDetails {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsResponseType {
        
        private GetBackOrderDetailsResponseTypeBackOrderDetails[] DataAreaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DataArea")]
        public GetBackOrderDetailsResponseTypeBackOrderDetails[] DataArea {
            get {
                return this.DataAreaField;
            }
            set {
                this.DataAreaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsResponseTypeBackOrderDetails {
        
        private GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetails[] orderDetailsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("orderDetails")]
        public GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetails[] orderDetails {
            get {
                return this.orderDetailsField;
            }
            set {
                this.orderDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetails {
        
        private GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetailsOrderNo orderNoField;
        
        /// <remarks/>
        public GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetailsOrderNo orderNo {
            get {
                return this.orderNoField;
            }
            set {
                this.orderNoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.infor.com/businessinterface/BackOrderDetails")]
    public partial class GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetailsOrderNo {
        
        private string lineNoField;
        
        private string partCodeField;
        
        private string partDscaField;
        
        private string deliTypeField;
        
        private string warehDscaField;
        
        private decimal estimatedQntyField;
        
        private decimal toBeDeliveredQntyField;
        
        private decimal deliveredQntyField;
        
        private decimal backOrderedQntyField;
        
        private decimal corePriceField;
        
        private string plandReceiptDateField;
        
        private string warehCodeField;
        
        /// <remarks/>
        public string lineNo {
            get {
                return this.lineNoField;
            }
            set {
                this.lineNoField = value;
            }
        }
        
        /// <remarks/>
        public string partCode {
            get {
                return this.partCodeField;
            }
            set {
                this.partCodeField = value;
            }
        }
        
        /// <remarks/>
        public string partDsca {
            get {
                return this.partDscaField;
            }
            set {
                this.partDscaField = value;
            }
        }
        
        /// <remarks/>
        public string deliType {
            get {
                return this.deliTypeField;
            }
            set {
                this.deliTypeField = value;
            }
        }
        
        /// <remarks/>
        public string warehDsca {
            get {
                return this.warehDscaField;
            }
            set {
                this.warehDscaField = value;
            }
        }
        
        /// <remarks/>
        public decimal estimatedQnty {
            get {
                return this.estimatedQntyField;
            }
            set {
                this.estimatedQntyField = value;
            }
        }
        
        /// <remarks/>
        public decimal toBeDeliveredQnty {
            get {
                return this.toBeDeliveredQntyField;
            }
            set {
                this.toBeDeliveredQntyField = value;
            }
        }
        
        /// <remarks/>
        public decimal deliveredQnty {
            get {
                return this.deliveredQntyField;
            }
            set {
                this.deliveredQntyField = value;
            }
        }
        
        /// <remarks/>
        public decimal backOrderedQnty {
            get {
                return this.backOrderedQntyField;
            }
            set {
                this.backOrderedQntyField = value;
            }
        }
        
        /// <remarks/>
        public decimal corePrice {
            get {
                return this.corePriceField;
            }
            set {
                this.corePriceField = value;
            }
        }
        
        /// <remarks/>
        public string plandReceiptDate {
            get {
                return this.plandReceiptDateField;
            }
            set {
                this.plandReceiptDateField = value;
            }
        }
        
        /// <remarks/>
        public string warehCode {
            get {
                return this.warehCodeField;
            }
            set {
                this.warehCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetBackOrderDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetBackOrderDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GetBackOrderDetailsResponseType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetBackOrderDetailsResponseType)(this.results[0]));
            }
        }
    }
}
