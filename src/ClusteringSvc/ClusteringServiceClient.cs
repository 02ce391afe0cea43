#pragma warning disable 1591

namespace Dashboard.ClusteringSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ClusteringServiceClient : System.ServiceModel.ClientBase<IClusteringService>, IClusteringService {
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginClusterDocsDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndClusterDocsDelegate;
        
        private System.Threading.SendOrPostCallback onClusterDocsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginGetClusteringResultNamesDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndGetClusteringResultNamesDelegate;
        
        private System.Threading.SendOrPostCallback onGetClusteringResultNamesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginGetClusteringOutputDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndGetClusteringOutputDelegate;
        
        private System.Threading.SendOrPostCallback onGetClusteringOutputCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginDeleteClusteringResultDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndDeleteClusteringResultDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteClusteringResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginRenameClusteringResultDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndRenameClusteringResultDelegate;
        
        private System.Threading.SendOrPostCallback onRenameClusteringResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        
        public ClusteringServiceClient() {
        }
        
        public ClusteringServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClusteringServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClusteringServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClusteringServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ClusterDocsCompletedEventArgs> ClusterDocsCompleted;
        
        public event System.EventHandler<GetClusteringResultNamesCompletedEventArgs> GetClusteringResultNamesCompleted;
        
        public event System.EventHandler<GetClusteringOutputCompletedEventArgs> GetClusteringOutputCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteClusteringResultCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RenameClusteringResultCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IClusteringService.BeginClusterDocs(System.Guid ticket, Dashboard.ClusteringSvc.DocumentClusteringInstruction instruction, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClusterDocs(ticket, instruction, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dashboard.ClusteringSvc.DocumentClusteringOutput IClusteringService.EndClusterDocs(System.IAsyncResult result) {
            return base.Channel.EndClusterDocs(result);
        }
        
        private System.IAsyncResult OnBeginClusterDocs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid ticket = ((System.Guid)(inValues[0]));
            Dashboard.ClusteringSvc.DocumentClusteringInstruction instruction = ((Dashboard.ClusteringSvc.DocumentClusteringInstruction)(inValues[1]));
            return ((IClusteringService)(this)).BeginClusterDocs(ticket, instruction, callback, asyncState);
        }
        
        private object[] OnEndClusterDocs(System.IAsyncResult result) {
            Dashboard.ClusteringSvc.DocumentClusteringOutput retVal = ((IClusteringService)(this)).EndClusterDocs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnClusterDocsCompleted(object state) {
            if ((this.ClusterDocsCompleted != null)) {
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.ClusterDocsCompleted(this, new ClusterDocsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ClusterDocsAsync(System.Guid ticket, Dashboard.ClusteringSvc.DocumentClusteringInstruction instruction) {
            this.ClusterDocsAsync(ticket, instruction, null);
        }
        
        public void ClusterDocsAsync(System.Guid ticket, Dashboard.ClusteringSvc.DocumentClusteringInstruction instruction, object userState) {
            if ((this.onBeginClusterDocsDelegate == null)) {
                this.onBeginClusterDocsDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginClusterDocs);
            }
            if ((this.onEndClusterDocsDelegate == null)) {
                this.onEndClusterDocsDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndClusterDocs);
            }
            if ((this.onClusterDocsCompletedDelegate == null)) {
                this.onClusterDocsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClusterDocsCompleted);
            }
            base.InvokeAsync(this.onBeginClusterDocsDelegate, new object[] {
                        ticket,
                        instruction}, this.onEndClusterDocsDelegate, this.onClusterDocsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IClusteringService.BeginGetClusteringResultNames(string connName, string resultTbl, string taskField, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetClusteringResultNames(connName, resultTbl, taskField, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IClusteringService.EndGetClusteringResultNames(System.IAsyncResult result) {
            return base.Channel.EndGetClusteringResultNames(result);
        }
        
        private System.IAsyncResult OnBeginGetClusteringResultNames(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string connName = ((string)(inValues[0]));
            string resultTbl = ((string)(inValues[1]));
            string taskField = ((string)(inValues[2]));
            return ((IClusteringService)(this)).BeginGetClusteringResultNames(connName, resultTbl, taskField, callback, asyncState);
        }
        
        private object[] OnEndGetClusteringResultNames(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IClusteringService)(this)).EndGetClusteringResultNames(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetClusteringResultNamesCompleted(object state) {
            if ((this.GetClusteringResultNamesCompleted != null)) {
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetClusteringResultNamesCompleted(this, new GetClusteringResultNamesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetClusteringResultNamesAsync(string connName, string resultTbl, string taskField) {
            this.GetClusteringResultNamesAsync(connName, resultTbl, taskField, null);
        }
        
        public void GetClusteringResultNamesAsync(string connName, string resultTbl, string taskField, object userState) {
            if ((this.onBeginGetClusteringResultNamesDelegate == null)) {
                this.onBeginGetClusteringResultNamesDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginGetClusteringResultNames);
            }
            if ((this.onEndGetClusteringResultNamesDelegate == null)) {
                this.onEndGetClusteringResultNamesDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndGetClusteringResultNames);
            }
            if ((this.onGetClusteringResultNamesCompletedDelegate == null)) {
                this.onGetClusteringResultNamesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClusteringResultNamesCompleted);
            }
            base.InvokeAsync(this.onBeginGetClusteringResultNamesDelegate, new object[] {
                        connName,
                        resultTbl,
                        taskField}, this.onEndGetClusteringResultNamesDelegate, this.onGetClusteringResultNamesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IClusteringService.BeginGetClusteringOutput(string connName, string resultTbl, string taskField, string dataField, string taskName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetClusteringOutput(connName, resultTbl, taskField, dataField, taskName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dashboard.ClusteringSvc.DocumentClusteringOutput IClusteringService.EndGetClusteringOutput(System.IAsyncResult result) {
            return base.Channel.EndGetClusteringOutput(result);
        }
        
        private System.IAsyncResult OnBeginGetClusteringOutput(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string connName = ((string)(inValues[0]));
            string resultTbl = ((string)(inValues[1]));
            string taskField = ((string)(inValues[2]));
            string dataField = ((string)(inValues[3]));
            string taskName = ((string)(inValues[4]));
            return ((IClusteringService)(this)).BeginGetClusteringOutput(connName, resultTbl, taskField, dataField, taskName, callback, asyncState);
        }
        
        private object[] OnEndGetClusteringOutput(System.IAsyncResult result) {
            Dashboard.ClusteringSvc.DocumentClusteringOutput retVal = ((IClusteringService)(this)).EndGetClusteringOutput(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetClusteringOutputCompleted(object state) {
            if ((this.GetClusteringOutputCompleted != null)) {
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetClusteringOutputCompleted(this, new GetClusteringOutputCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetClusteringOutputAsync(string connName, string resultTbl, string taskField, string dataField, string taskName) {
            this.GetClusteringOutputAsync(connName, resultTbl, taskField, dataField, taskName, null);
        }
        
        public void GetClusteringOutputAsync(string connName, string resultTbl, string taskField, string dataField, string taskName, object userState) {
            if ((this.onBeginGetClusteringOutputDelegate == null)) {
                this.onBeginGetClusteringOutputDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginGetClusteringOutput);
            }
            if ((this.onEndGetClusteringOutputDelegate == null)) {
                this.onEndGetClusteringOutputDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndGetClusteringOutput);
            }
            if ((this.onGetClusteringOutputCompletedDelegate == null)) {
                this.onGetClusteringOutputCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClusteringOutputCompleted);
            }
            base.InvokeAsync(this.onBeginGetClusteringOutputDelegate, new object[] {
                        connName,
                        resultTbl,
                        taskField,
                        dataField,
                        taskName}, this.onEndGetClusteringOutputDelegate, this.onGetClusteringOutputCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IClusteringService.BeginDeleteClusteringResult(string connStr, string resultTbl, string taskField, string dataField, string taskName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteClusteringResult(connStr, resultTbl, taskField, dataField, taskName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IClusteringService.EndDeleteClusteringResult(System.IAsyncResult result) {
            base.Channel.EndDeleteClusteringResult(result);
        }
        
        private System.IAsyncResult OnBeginDeleteClusteringResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string connStr = ((string)(inValues[0]));
            string resultTbl = ((string)(inValues[1]));
            string taskField = ((string)(inValues[2]));
            string dataField = ((string)(inValues[3]));
            string taskName = ((string)(inValues[4]));
            return ((IClusteringService)(this)).BeginDeleteClusteringResult(connStr, resultTbl, taskField, dataField, taskName, callback, asyncState);
        }
        
        private object[] OnEndDeleteClusteringResult(System.IAsyncResult result) {
            ((IClusteringService)(this)).EndDeleteClusteringResult(result);
            return null;
        }
        
        private void OnDeleteClusteringResultCompleted(object state) {
            if ((this.DeleteClusteringResultCompleted != null)) {
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteClusteringResultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteClusteringResultAsync(string connStr, string resultTbl, string taskField, string dataField, string taskName) {
            this.DeleteClusteringResultAsync(connStr, resultTbl, taskField, dataField, taskName, null);
        }
        
        public void DeleteClusteringResultAsync(string connStr, string resultTbl, string taskField, string dataField, string taskName, object userState) {
            if ((this.onBeginDeleteClusteringResultDelegate == null)) {
                this.onBeginDeleteClusteringResultDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginDeleteClusteringResult);
            }
            if ((this.onEndDeleteClusteringResultDelegate == null)) {
                this.onEndDeleteClusteringResultDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndDeleteClusteringResult);
            }
            if ((this.onDeleteClusteringResultCompletedDelegate == null)) {
                this.onDeleteClusteringResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteClusteringResultCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteClusteringResultDelegate, new object[] {
                        connStr,
                        resultTbl,
                        taskField,
                        dataField,
                        taskName}, this.onEndDeleteClusteringResultDelegate, this.onDeleteClusteringResultCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IClusteringService.BeginRenameClusteringResult(string connStr, string resultTable, string taskField, string oldName, string newName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRenameClusteringResult(connStr, resultTable, taskField, oldName, newName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IClusteringService.EndRenameClusteringResult(System.IAsyncResult result) {
            base.Channel.EndRenameClusteringResult(result);
        }
        
        private System.IAsyncResult OnBeginRenameClusteringResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string connStr = ((string)(inValues[0]));
            string resultTable = ((string)(inValues[1]));
            string taskField = ((string)(inValues[2]));
            string oldName = ((string)(inValues[3]));
            string newName = ((string)(inValues[4]));
            return ((IClusteringService)(this)).BeginRenameClusteringResult(connStr, resultTable, taskField, oldName, newName, callback, asyncState);
        }
        
        private object[] OnEndRenameClusteringResult(System.IAsyncResult result) {
            ((IClusteringService)(this)).EndRenameClusteringResult(result);
            return null;
        }
        
        private void OnRenameClusteringResultCompleted(object state) {
            if ((this.RenameClusteringResultCompleted != null)) {
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.RenameClusteringResultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RenameClusteringResultAsync(string connStr, string resultTable, string taskField, string oldName, string newName) {
            this.RenameClusteringResultAsync(connStr, resultTable, taskField, oldName, newName, null);
        }
        
        public void RenameClusteringResultAsync(string connStr, string resultTable, string taskField, string oldName, string newName, object userState) {
            if ((this.onBeginRenameClusteringResultDelegate == null)) {
                this.onBeginRenameClusteringResultDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginRenameClusteringResult);
            }
            if ((this.onEndRenameClusteringResultDelegate == null)) {
                this.onEndRenameClusteringResultDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndRenameClusteringResult);
            }
            if ((this.onRenameClusteringResultCompletedDelegate == null)) {
                this.onRenameClusteringResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRenameClusteringResultCompleted);
            }
            base.InvokeAsync(this.onBeginRenameClusteringResultDelegate, new object[] {
                        connStr,
                        resultTable,
                        taskField,
                        oldName,
                        newName}, this.onEndRenameClusteringResultDelegate, this.onRenameClusteringResultCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IClusteringService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IClusteringService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IClusteringService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override IClusteringService CreateChannel() {
            return new ClusteringServiceClientChannel(this);
        }
        
        private class ClusteringServiceClientChannel : ChannelBase<IClusteringService>, IClusteringService {
            
            public ClusteringServiceClientChannel(System.ServiceModel.ClientBase<IClusteringService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginClusterDocs(System.Guid ticket, Dashboard.ClusteringSvc.DocumentClusteringInstruction instruction, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = ticket;
                _args[1] = instruction;
                System.IAsyncResult _result = base.BeginInvoke("ClusterDocs", _args, callback, asyncState);
                return _result;
            }
            
            public Dashboard.ClusteringSvc.DocumentClusteringOutput EndClusterDocs(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dashboard.ClusteringSvc.DocumentClusteringOutput _result = ((Dashboard.ClusteringSvc.DocumentClusteringOutput)(base.EndInvoke("ClusterDocs", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetClusteringResultNames(string connName, string resultTbl, string taskField, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = connName;
                _args[1] = resultTbl;
                _args[2] = taskField;
                System.IAsyncResult _result = base.BeginInvoke("GetClusteringResultNames", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<string> EndGetClusteringResultNames(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("GetClusteringResultNames", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetClusteringOutput(string connName, string resultTbl, string taskField, string dataField, string taskName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = connName;
                _args[1] = resultTbl;
                _args[2] = taskField;
                _args[3] = dataField;
                _args[4] = taskName;
                System.IAsyncResult _result = base.BeginInvoke("GetClusteringOutput", _args, callback, asyncState);
                return _result;
            }
            
            public Dashboard.ClusteringSvc.DocumentClusteringOutput EndGetClusteringOutput(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dashboard.ClusteringSvc.DocumentClusteringOutput _result = ((Dashboard.ClusteringSvc.DocumentClusteringOutput)(base.EndInvoke("GetClusteringOutput", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteClusteringResult(string connStr, string resultTbl, string taskField, string dataField, string taskName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = connStr;
                _args[1] = resultTbl;
                _args[2] = taskField;
                _args[3] = dataField;
                _args[4] = taskName;
                System.IAsyncResult _result = base.BeginInvoke("DeleteClusteringResult", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteClusteringResult(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteClusteringResult", _args, result);
            }
            
            public System.IAsyncResult BeginRenameClusteringResult(string connStr, string resultTable, string taskField, string oldName, string newName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = connStr;
                _args[1] = resultTable;
                _args[2] = taskField;
                _args[3] = oldName;
                _args[4] = newName;
                System.IAsyncResult _result = base.BeginInvoke("RenameClusteringResult", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRenameClusteringResult(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RenameClusteringResult", _args, result);
            }
        }
    }
}

#pragma warning restore 1591
