namespace Dashboard.SettingSvc {
    using System;

    /// <summary>
    /// <see cref="T:Dashboard.SettingSvc.ServerSettings" />의 클라이언트 구현입니다.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServerSettingsClient : System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>, Dashboard.SettingSvc.ServerSettings {
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate onBeginGetSettingDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate onEndGetSettingDelegate;
        
        private System.Threading.SendOrPostCallback onGetSettingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate onBeginGetSettingsDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate onEndGetSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate onBeginGetAllSettingsDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate onEndGetAllSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate onBeginGetClientIdentityDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate onEndGetClientIdentityDelegate;
        
        private System.Threading.SendOrPostCallback onGetClientIdentityCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        /// <summary>
        /// GetSetting 작업이 완료되면 발생합니다.
        /// </summary>
        public event System.EventHandler<Dashboard.SettingSvc.GetSettingCompletedEventArgs> GetSettingCompleted;
        
        /// <summary>
        /// GetSettings 작업이 완료되면 발생합니다.
        /// </summary>
        public event System.EventHandler<Dashboard.SettingSvc.GetSettingsCompletedEventArgs> GetSettingsCompleted;
        
        /// <summary>
        /// GetAllSettings 작업이 완료되면 발생합니다.
        /// </summary>
        public event System.EventHandler<Dashboard.SettingSvc.GetAllSettingsCompletedEventArgs> GetAllSettingsCompleted;
        
        /// <summary>
        /// GetClientIdentity 작업이 완료되면 발생합니다.
        /// </summary>
        public event System.EventHandler<Dashboard.SettingSvc.GetClientIdentityCompletedEventArgs> GetClientIdentityCompleted;
        
        /// <summary>
        /// Open 작업이 완료되면 발생합니다.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <summary>
        /// Close 작업이 완료되면 발생합니다.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        /// <summary>
        /// <see cref="ServerSettingsClient" /> 클래스의
        /// 새 인스턴스를 초기화합니다.
        /// </summary>
        public ServerSettingsClient() {
        }
        
        /// <summary>
        /// <see cref="ServerSettingsClient" /> 클래스의
        /// 새 인스턴스를 초기화합니다.
        /// </summary>
        public ServerSettingsClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// <see cref="ServerSettingsClient" /> 클래스의
        /// 새 인스턴스를 초기화합니다.
        /// </summary>
        public ServerSettingsClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// <see cref="ServerSettingsClient" /> 클래스의
        /// 새 인스턴스를 초기화합니다.
        /// </summary>
        public ServerSettingsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// <see cref="ServerSettingsClient" /> 클래스의
        /// 새 인스턴스를 초기화합니다.
        /// </summary>
        public ServerSettingsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dashboard.SettingSvc.ServerSettings.BeginGetSetting(string key, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSetting(key, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Dashboard.SettingSvc.ServerSettings.EndGetSetting(System.IAsyncResult result) {
            return base.Channel.EndGetSetting(result);
        }
        
        private System.IAsyncResult OnBeginGetSetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string key = ((string)(inValues[0]));
            return ((Dashboard.SettingSvc.ServerSettings)(this)).BeginGetSetting(key, callback, asyncState);
        }
        
        private object[] OnEndGetSetting(System.IAsyncResult result) {
            string retVal = ((Dashboard.SettingSvc.ServerSettings)(this)).EndGetSetting(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSettingCompleted(object state) {
            if ((this.GetSettingCompleted != null)) {
                System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSettingCompleted(this, new Dashboard.SettingSvc.GetSettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetSetting(System.String)" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetSettingAsync(string key) {
            this.GetSettingAsync(key, null);
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetSetting(System.String)" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetSettingAsync(string key, object userState) {
            if ((this.onBeginGetSettingDelegate == null)) {
                this.onBeginGetSettingDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate(this.OnBeginGetSetting);
            }
            if ((this.onEndGetSettingDelegate == null)) {
                this.onEndGetSettingDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate(this.OnEndGetSetting);
            }
            if ((this.onGetSettingCompletedDelegate == null)) {
                this.onGetSettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingCompleted);
            }
            base.InvokeAsync(this.onBeginGetSettingDelegate, new object[] {
                        key}, this.onEndGetSettingDelegate, this.onGetSettingCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dashboard.SettingSvc.ServerSettings.BeginGetSettings(System.Collections.ObjectModel.ObservableCollection<string> keys, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSettings(keys, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> Dashboard.SettingSvc.ServerSettings.EndGetSettings(System.IAsyncResult result) {
            return base.Channel.EndGetSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.ObjectModel.ObservableCollection<string> keys = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[0]));
            return ((Dashboard.SettingSvc.ServerSettings)(this)).BeginGetSettings(keys, callback, asyncState);
        }
        
        private object[] OnEndGetSettings(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = ((Dashboard.SettingSvc.ServerSettings)(this)).EndGetSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSettingsCompleted(object state) {
            if ((this.GetSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSettingsCompleted(this, new Dashboard.SettingSvc.GetSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetSettings(System.Collections.ObjectModel.ObservableCollection`1)" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetSettingsAsync(System.Collections.ObjectModel.ObservableCollection<string> keys) {
            this.GetSettingsAsync(keys, null);
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetSettings(System.Collections.ObjectModel.ObservableCollection`1)" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetSettingsAsync(System.Collections.ObjectModel.ObservableCollection<string> keys, object userState) {
            if ((this.onBeginGetSettingsDelegate == null)) {
                this.onBeginGetSettingsDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate(this.OnBeginGetSettings);
            }
            if ((this.onEndGetSettingsDelegate == null)) {
                this.onEndGetSettingsDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate(this.OnEndGetSettings);
            }
            if ((this.onGetSettingsCompletedDelegate == null)) {
                this.onGetSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSettingsDelegate, new object[] {
                        keys}, this.onEndGetSettingsDelegate, this.onGetSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dashboard.SettingSvc.ServerSettings.BeginGetAllSettings(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllSettings(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> Dashboard.SettingSvc.ServerSettings.EndGetAllSettings(System.IAsyncResult result) {
            return base.Channel.EndGetAllSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetAllSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Dashboard.SettingSvc.ServerSettings)(this)).BeginGetAllSettings(callback, asyncState);
        }
        
        private object[] OnEndGetAllSettings(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = ((Dashboard.SettingSvc.ServerSettings)(this)).EndGetAllSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllSettingsCompleted(object state) {
            if ((this.GetAllSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllSettingsCompleted(this, new Dashboard.SettingSvc.GetAllSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetAllSettings()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetAllSettingsAsync() {
            this.GetAllSettingsAsync(null);
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetAllSettings()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetAllSettingsAsync(object userState) {
            if ((this.onBeginGetAllSettingsDelegate == null)) {
                this.onBeginGetAllSettingsDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate(this.OnBeginGetAllSettings);
            }
            if ((this.onEndGetAllSettingsDelegate == null)) {
                this.onEndGetAllSettingsDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate(this.OnEndGetAllSettings);
            }
            if ((this.onGetAllSettingsCompletedDelegate == null)) {
                this.onGetAllSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllSettingsDelegate, null, this.onEndGetAllSettingsDelegate, this.onGetAllSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dashboard.SettingSvc.ServerSettings.BeginGetClientIdentity(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetClientIdentity(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Dashboard.SettingSvc.ServerSettings.EndGetClientIdentity(System.IAsyncResult result) {
            return base.Channel.EndGetClientIdentity(result);
        }
        
        private System.IAsyncResult OnBeginGetClientIdentity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Dashboard.SettingSvc.ServerSettings)(this)).BeginGetClientIdentity(callback, asyncState);
        }
        
        private object[] OnEndGetClientIdentity(System.IAsyncResult result) {
            string retVal = ((Dashboard.SettingSvc.ServerSettings)(this)).EndGetClientIdentity(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetClientIdentityCompleted(object state) {
            if ((this.GetClientIdentityCompleted != null)) {
                System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs)(state));
                this.GetClientIdentityCompleted(this, new Dashboard.SettingSvc.GetClientIdentityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetClientIdentity()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetClientIdentityAsync() {
            this.GetClientIdentityAsync(null);
        }
        
        /// <summary>
        /// <see cref="M:Dashboard.SettingSvc.ServerSettings.GetClientIdentity()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void GetClientIdentityAsync(object userState) {
            if ((this.onBeginGetClientIdentityDelegate == null)) {
                this.onBeginGetClientIdentityDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate(this.OnBeginGetClientIdentity);
            }
            if ((this.onEndGetClientIdentityDelegate == null)) {
                this.onEndGetClientIdentityDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate(this.OnEndGetClientIdentity);
            }
            if ((this.onGetClientIdentityCompletedDelegate == null)) {
                this.onGetClientIdentityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClientIdentityCompleted);
            }
            base.InvokeAsync(this.onBeginGetClientIdentityDelegate, null, this.onEndGetClientIdentityDelegate, this.onGetClientIdentityCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <see cref="M:System.ServiceModel.ICommunicationObject.Open()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// <see cref="M:System.ServiceModel.ICommunicationObject.Open()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <see cref="M:System.ServiceModel.ICommunicationObject.Close()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// <see cref="M:System.ServiceModel.ICommunicationObject.Close()" />에 대한 비동기 작업을 시작합니다.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Dashboard.SettingSvc.ServerSettings CreateChannel() {
            return new ServerSettingsClientChannel(this);
        }
        
        private class ServerSettingsClientChannel : System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings>.ChannelBase<Dashboard.SettingSvc.ServerSettings>, Dashboard.SettingSvc.ServerSettings {
            
            public ServerSettingsClientChannel(System.ServiceModel.ClientBase<Dashboard.SettingSvc.ServerSettings> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetSetting(string key, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = key;
                System.IAsyncResult _result = base.BeginInvoke("GetSetting", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetSetting(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetSetting", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetSettings(System.Collections.ObjectModel.ObservableCollection<string> keys, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = keys;
                System.IAsyncResult _result = base.BeginInvoke("GetSettings", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, string> EndGetSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("GetSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAllSettings(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAllSettings", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, string> EndGetAllSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("GetAllSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetClientIdentity(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetClientIdentity", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetClientIdentity(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetClientIdentity", _args, result)));
                return _result;
            }
        }
    }
}
