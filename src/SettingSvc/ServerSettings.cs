namespace Dashboard.SettingSvc {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="SettingSvc.ServerSettings")]
    public interface ServerSettings {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ServerSettings/GetSetting", ReplyAction="urn:ServerSettings/GetSettingResponse")]
        System.IAsyncResult BeginGetSetting(string key, System.AsyncCallback callback, object asyncState);
        
        string EndGetSetting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ServerSettings/GetSettings", ReplyAction="urn:ServerSettings/GetSettingsResponse")]
        System.IAsyncResult BeginGetSettings(System.Collections.ObjectModel.ObservableCollection<string> keys, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, string> EndGetSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ServerSettings/GetAllSettings", ReplyAction="urn:ServerSettings/GetAllSettingsResponse")]
        System.IAsyncResult BeginGetAllSettings(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, string> EndGetAllSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ServerSettings/GetClientIdentity", ReplyAction="urn:ServerSettings/GetClientIdentityResponse")]
        System.IAsyncResult BeginGetClientIdentity(System.AsyncCallback callback, object asyncState);
        
        string EndGetClientIdentity(System.IAsyncResult result);
    }
}
