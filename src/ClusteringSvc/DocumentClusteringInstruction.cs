namespace Dashboard.ClusteringSvc {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentClusteringInstruction", Namespace="http://schemas.datacontract.org/2004/07/DO.Clustering")]
    public class DocumentClusteringInstruction : Dashboard.ClusteringSvc.InstructionBase {
        
        private string ConnStrField;
        
        private string DataFieldField;
        
        private string DocIDFieldFromSQLField;
        
        private string DocIDFieldInMappingTableField;
        
        private string DocTitleFieldFromSQLField;
        
        private string MappingTableField;
        
        private string OutputDBField;
        
        private string PhraseFieldInTermTableField;
        
        private string ResultTableField;
        
        private string SQLField;
        
        private string TaskNameField;
        
        private string TaskNameField1Field;
        
        private string TermDBField;
        
        private string TermFreqFieldInMappingTableField;
        
        private string TermIDFieldInMappingTableField;
        
        private string TermIDFieldInTermTableField;
        
        private string TermTableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConnStr {
            get {
                return this.ConnStrField;
            }
            set {
                if ((object.ReferenceEquals(this.ConnStrField, value) != true)) {
                    this.ConnStrField = value;
                    this.RaisePropertyChanged("ConnStr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataField {
            get {
                return this.DataFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.DataFieldField, value) != true)) {
                    this.DataFieldField = value;
                    this.RaisePropertyChanged("DataField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocIDFieldFromSQL {
            get {
                return this.DocIDFieldFromSQLField;
            }
            set {
                if ((object.ReferenceEquals(this.DocIDFieldFromSQLField, value) != true)) {
                    this.DocIDFieldFromSQLField = value;
                    this.RaisePropertyChanged("DocIDFieldFromSQL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocIDFieldInMappingTable {
            get {
                return this.DocIDFieldInMappingTableField;
            }
            set {
                if ((object.ReferenceEquals(this.DocIDFieldInMappingTableField, value) != true)) {
                    this.DocIDFieldInMappingTableField = value;
                    this.RaisePropertyChanged("DocIDFieldInMappingTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DocTitleFieldFromSQL {
            get {
                return this.DocTitleFieldFromSQLField;
            }
            set {
                if ((object.ReferenceEquals(this.DocTitleFieldFromSQLField, value) != true)) {
                    this.DocTitleFieldFromSQLField = value;
                    this.RaisePropertyChanged("DocTitleFieldFromSQL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MappingTable {
            get {
                return this.MappingTableField;
            }
            set {
                if ((object.ReferenceEquals(this.MappingTableField, value) != true)) {
                    this.MappingTableField = value;
                    this.RaisePropertyChanged("MappingTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OutputDB {
            get {
                return this.OutputDBField;
            }
            set {
                if ((object.ReferenceEquals(this.OutputDBField, value) != true)) {
                    this.OutputDBField = value;
                    this.RaisePropertyChanged("OutputDB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhraseFieldInTermTable {
            get {
                return this.PhraseFieldInTermTableField;
            }
            set {
                if ((object.ReferenceEquals(this.PhraseFieldInTermTableField, value) != true)) {
                    this.PhraseFieldInTermTableField = value;
                    this.RaisePropertyChanged("PhraseFieldInTermTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResultTable {
            get {
                return this.ResultTableField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultTableField, value) != true)) {
                    this.ResultTableField = value;
                    this.RaisePropertyChanged("ResultTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SQL {
            get {
                return this.SQLField;
            }
            set {
                if ((object.ReferenceEquals(this.SQLField, value) != true)) {
                    this.SQLField = value;
                    this.RaisePropertyChanged("SQL");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="TaskNameField")]
        public string TaskNameField1 {
            get {
                return this.TaskNameField1Field;
            }
            set {
                if ((object.ReferenceEquals(this.TaskNameField1Field, value) != true)) {
                    this.TaskNameField1Field = value;
                    this.RaisePropertyChanged("TaskNameField1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermDB {
            get {
                return this.TermDBField;
            }
            set {
                if ((object.ReferenceEquals(this.TermDBField, value) != true)) {
                    this.TermDBField = value;
                    this.RaisePropertyChanged("TermDB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermFreqFieldInMappingTable {
            get {
                return this.TermFreqFieldInMappingTableField;
            }
            set {
                if ((object.ReferenceEquals(this.TermFreqFieldInMappingTableField, value) != true)) {
                    this.TermFreqFieldInMappingTableField = value;
                    this.RaisePropertyChanged("TermFreqFieldInMappingTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermIDFieldInMappingTable {
            get {
                return this.TermIDFieldInMappingTableField;
            }
            set {
                if ((object.ReferenceEquals(this.TermIDFieldInMappingTableField, value) != true)) {
                    this.TermIDFieldInMappingTableField = value;
                    this.RaisePropertyChanged("TermIDFieldInMappingTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermIDFieldInTermTable {
            get {
                return this.TermIDFieldInTermTableField;
            }
            set {
                if ((object.ReferenceEquals(this.TermIDFieldInTermTableField, value) != true)) {
                    this.TermIDFieldInTermTableField = value;
                    this.RaisePropertyChanged("TermIDFieldInTermTable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermTable {
            get {
                return this.TermTableField;
            }
            set {
                if ((object.ReferenceEquals(this.TermTableField, value) != true)) {
                    this.TermTableField = value;
                    this.RaisePropertyChanged("TermTable");
                }
            }
        }
    }
}
