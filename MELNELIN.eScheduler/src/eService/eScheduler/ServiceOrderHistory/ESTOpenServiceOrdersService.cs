namespace eService.eScheduler.ServiceOrderHistory
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ESTOpenServiceOrdersSoapBinding", Namespace="http://www.infor.com/businessinterface/ESTOpenServiceOrders")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Message))]
    public class ESTOpenServiceOrdersService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ActivationType activationField;
        
        private System.Threading.SendOrPostCallback GetOpenServiceOrdersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllOpenServiceOrdersOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
            
        public ESTOpenServiceOrdersService() {
            this.Url = global::eService.eScheduler.Properties.Settings.Default.eService_eScheduler_ServiceOrderHistory_ESTOpenServiceOrdersService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public ActivationType Activation {
            get {
                return this.activationField;
            }
            set {
                this.activationField = value;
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
        
        public event GetOpenServiceOrdersCompletedEventHandler GetOpenServiceOrdersCompleted;
        
        public event GetAllOpenServiceOrdersCompletedEventHandler GetAllOpenServiceOrdersCompleted;
                
        [System.Web.Services.Protocols.SoapHeaderAttribute("Activation")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://www.infor.com/businessinterface/ESTOpenServiceOrders", ResponseNamespace="http://www.infor.com/businessinterface/ESTOpenServiceOrders", Use=System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetOpenServiceOrdersResponse")]
        public GetOpenServiceOrdersResponseType GetOpenServiceOrders(GetOpenServiceOrdersRequestType GetOpenServiceOrdersRequest) {
            object[] results = this.Invoke("GetOpenServiceOrders", new object[] {
                        GetOpenServiceOrdersRequest});
            return ((GetOpenServiceOrdersResponseType)(results[0]));
        }
        
        public void GetOpenServiceOrdersAsync(GetOpenServiceOrdersRequestType GetOpenServiceOrdersRequest) {
            this.GetOpenServiceOrdersAsync(GetOpenServiceOrdersRequest, null);
        }
        
        public void GetOpenServiceOrdersAsync(GetOpenServiceOrdersRequestType GetOpenServiceOrdersRequest, object userState) {
            if ((this.GetOpenServiceOrdersOperationCompleted == null)) {
                this.GetOpenServiceOrdersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOpenServiceOrdersOperationCompleted);
            }
            this.InvokeAsync("GetOpenServiceOrders", new object[] {
                        GetOpenServiceOrdersRequest}, this.GetOpenServiceOrdersOperationCompleted, userState);
        }
        
        private void OnGetOpenServiceOrdersOperationCompleted(object arg) {
            if ((this.GetOpenServiceOrdersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOpenServiceOrdersCompleted(this, new GetOpenServiceOrdersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("Activation")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://www.infor.com/businessinterface/ESTOpenServiceOrders", ResponseNamespace="http://www.infor.com/businessinterface/ESTOpenServiceOrders", Use=System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllOpenServiceOrdersResponse")]
        public GetAllOpenServiceOrdersResponseType GetAllOpenServiceOrders(GetAllOpenServiceOrdersRequestType GetAllOpenServiceOrdersRequest) {
            object[] results = this.Invoke("GetAllOpenServiceOrders", new object[] {
                        GetAllOpenServiceOrdersRequest});
            return ((GetAllOpenServiceOrdersResponseType)(results[0]));
        }
        
        public void GetAllOpenServiceOrdersAsync(GetAllOpenServiceOrdersRequestType GetAllOpenServiceOrdersRequest) {
            this.GetAllOpenServiceOrdersAsync(GetAllOpenServiceOrdersRequest, null);
        }
        
        public void GetAllOpenServiceOrdersAsync(GetAllOpenServiceOrdersRequestType GetAllOpenServiceOrdersRequest, object userState) {
            if ((this.GetAllOpenServiceOrdersOperationCompleted == null)) {
                this.GetAllOpenServiceOrdersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllOpenServiceOrdersOperationCompleted);
            }
            this.InvokeAsync("GetAllOpenServiceOrders", new object[] {
                        GetAllOpenServiceOrdersRequest}, this.GetAllOpenServiceOrdersOperationCompleted, userState);
        }
        
        private void OnGetAllOpenServiceOrdersOperationCompleted(object arg) {
            if ((this.GetAllOpenServiceOrdersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllOpenServiceOrdersCompleted(this, new GetAllOpenServiceOrdersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
}
