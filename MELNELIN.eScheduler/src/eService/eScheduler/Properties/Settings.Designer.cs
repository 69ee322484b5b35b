namespace eService.eScheduler.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://203.0.113.10:8312/c4ws/services/EFPServiceOrderSegmentOperations/Surya400")]
        public string eService_eScheduler_EFPServiceOrder_EFPServiceOrderSegmentOperationsService {
            get {
                return ((string)(this["eService_eScheduler_EFPServiceOrder_EFPServiceOrderSegmentOperationsService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://203.0.113.10:8312/c4ws/services/EFPServiceOrderSegmentOperations/Surya400")]
        public string eService_eScheduler_EFPServiceorder1_EFPServiceOrderSegmentOperationsService {
            get {
                return ((string)(this["eService_eScheduler_EFPServiceorder1_EFPServiceOrderSegmentOperationsService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10:8312/c4ws/services/GetSetServiceText/PLUTO")]
        public string eService_eScheduler_SegmentTextDetails_GetSetServiceTextService {
            get {
                return ((string)(this["eService_eScheduler_SegmentTextDetails_GetSetServiceTextService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://203.0.113.11:8312/c4ws/services/BackOrderDetails/eSch_Proxima")]
        public string eService_eScheduler_BackOrderDetails_BackOrderDetailsService {
            get {
                return ((string)(this["eService_eScheduler_BackOrderDetails_BackOrderDetailsService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://203.0.113.11:8312/c4ws/services/ESTOpenServiceOrders/eSch_Proxima")]
        public string eService_eScheduler_ServiceOrderHistory_ESTOpenServiceOrdersService {
            get {
                return ((string)(this["eService_eScheduler_ServiceOrderHistory_ESTOpenServiceOrdersService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute(@"http://203.0.113.11:8312/c4ws/services/ESTOrderLines/eSch_Proxima")]
        public string eService_eScheduler_ServiceOrderHistoryOrderLines_ESTOrderLinesService {
            get {
                return ((string)(this["eService_eScheduler_ServiceOrderHistoryOrderLines_ESTOrderLinesService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10:8312/c4ws/services/GetSetServiceText_2/Pluto_eSch")]
        public string eService_eScheduler_SegmentText_GetSetServiceTextService {
            get {
                return ((string)(this["eService_eScheduler_SegmentText_GetSetServiceTextService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.12:8312/c4ws/services/AddEditDelete/eSch_Proxima")]
        public string eService_eScheduler_LaborEntry_AddEditDeleteService {
            get {
                return ((string)(this["eService_eScheduler_LaborEntry_AddEditDeleteService"]));
            }
        }
    }
}
