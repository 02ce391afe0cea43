namespace Dashboard.ClusteringSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentClusteringOutput", Namespace="http://schemas.datacontract.org/2004/07/DO.Clustering")]
    public class DocumentClusteringOutput : Dashboard.ClusteringSvc.ResultBase {
        
        private System.Collections.Generic.Dictionary<int, string> AllTermsField;
        
        private System.Collections.Generic.Dictionary<int, double> ClusterDiametersField;
        
        private System.Collections.Generic.Dictionary<int, string> ClusterLabelsField;
        
        private System.Collections.Generic.Dictionary<int, System.Collections.ObjectModel.ObservableCollection<int>> ClusteredDocsField;
        
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, double>> DocDocDistancesField;
        
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> DocTermFreqsField;
        
        private System.Collections.Generic.Dictionary<int, string> DocTitlesField;
        
        private string TaskNameField;
        
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, double>> TermTermDistancesField;
        
        private System.Collections.Generic.Dictionary<int, double> TermWeightsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, string> AllTerms {
            get {
                return this.AllTermsField;
            }
            set {
                if ((object.ReferenceEquals(this.AllTermsField, value) != true)) {
                    this.AllTermsField = value;
                    this.RaisePropertyChanged("AllTerms");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, double> ClusterDiameters {
            get {
                return this.ClusterDiametersField;
            }
            set {
                if ((object.ReferenceEquals(this.ClusterDiametersField, value) != true)) {
                    this.ClusterDiametersField = value;
                    this.RaisePropertyChanged("ClusterDiameters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, string> ClusterLabels {
            get {
                return this.ClusterLabelsField;
            }
            set {
                if ((object.ReferenceEquals(this.ClusterLabelsField, value) != true)) {
                    this.ClusterLabelsField = value;
                    this.RaisePropertyChanged("ClusterLabels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, System.Collections.ObjectModel.ObservableCollection<int>> ClusteredDocs {
            get {
                return this.ClusteredDocsField;
            }
            set {
                if ((object.ReferenceEquals(this.ClusteredDocsField, value) != true)) {
                    this.ClusteredDocsField = value;
                    this.RaisePropertyChanged("ClusteredDocs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, double>> DocDocDistances {
            get {
                return this.DocDocDistancesField;
            }
            set {
                if ((object.ReferenceEquals(this.DocDocDistancesField, value) != true)) {
                    this.DocDocDistancesField = value;
                    this.RaisePropertyChanged("DocDocDistances");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> DocTermFreqs {
            get {
                return this.DocTermFreqsField;
            }
            set {
                if ((object.ReferenceEquals(this.DocTermFreqsField, value) != true)) {
                    this.DocTermFreqsField = value;
                    this.RaisePropertyChanged("DocTermFreqs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, string> DocTitles {
            get {
                return this.DocTitlesField;
            }
            set {
                if ((object.ReferenceEquals(this.DocTitlesField, value) != true)) {
                    this.DocTitlesField = value;
                    this.RaisePropertyChanged("DocTitles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TaskName {
            get {
                return this.TaskNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TaskNameField, value) != true)) {
                    this.TaskNameField = value;
                    this.RaisePropertyChanged("TaskName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, double>> TermTermDistances {
            get {
                return this.TermTermDistancesField;
            }
            set {
                if ((object.ReferenceEquals(this.TermTermDistancesField, value) != true)) {
                    this.TermTermDistancesField = value;
                    this.RaisePropertyChanged("TermTermDistances");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, double> TermWeights {
            get {
                return this.TermWeightsField;
            }
            set {
                if ((object.ReferenceEquals(this.TermWeightsField, value) != true)) {
                    this.TermWeightsField = value;
                    this.RaisePropertyChanged("TermWeights");
                }
            }
        }
    }
}
