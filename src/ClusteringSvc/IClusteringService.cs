namespace Dashboard.ClusteringSvc {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="ClusteringSvc.IClusteringService")]
    public interface IClusteringService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:IClusteringService/ClusterDocs", ReplyAction="urn:IClusteringService/ClusterDocsResponse")]
        System.IAsyncResult BeginClusterDocs(System.Guid ticket, DocumentClusteringInstruction instruction, System.AsyncCallback callback, object asyncState);
        
        DocumentClusteringOutput EndClusterDocs(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:IClusteringService/GetClusteringResultNames", ReplyAction="urn:IClusteringService/GetClusteringResultNamesResponse")]
        System.IAsyncResult BeginGetClusteringResultNames(string connName, string resultTbl, string taskField, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetClusteringResultNames(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:IClusteringService/GetClusteringOutput", ReplyAction="urn:IClusteringService/GetClusteringOutputResponse")]
        System.IAsyncResult BeginGetClusteringOutput(string connName, string resultTbl, string taskField, string dataField, string taskName, System.AsyncCallback callback, object asyncState);
        
        DocumentClusteringOutput EndGetClusteringOutput(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:IClusteringService/DeleteClusteringResult", ReplyAction="urn:IClusteringService/DeleteClusteringResultResponse")]
        System.IAsyncResult BeginDeleteClusteringResult(string connStr, string resultTbl, string taskField, string dataField, string taskName, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteClusteringResult(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:IClusteringService/RenameClusteringResult", ReplyAction="urn:IClusteringService/RenameClusteringResultResponse")]
        System.IAsyncResult BeginRenameClusteringResult(string connStr, string resultTable, string taskField, string oldName, string newName, System.AsyncCallback callback, object asyncState);
        
        void EndRenameClusteringResult(System.IAsyncResult result);
    }
}
