namespace Dashboard.SettingSvc {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSettingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public GetSettingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public GetSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public System.Collections.Generic.Dictionary<string, string> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<string, string>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public GetAllSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public System.Collections.Generic.Dictionary<string, string> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<string, string>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetClientIdentityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public GetClientIdentityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
