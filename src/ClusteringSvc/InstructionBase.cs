namespace Dashboard.ClusteringSvc {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="InstructionBase", Namespace="http://schemas.datacontract.org/2004/07/DO.Workflows")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dashboard.ClusteringSvc.DocumentClusteringInstruction))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InstructionBase : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Guid ComponentIDField;
        
        private System.Guid JobTicketIDField;
        
        private System.DateTime SubmitTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ComponentID {
            get {
                return this.ComponentIDField;
            }
            set {
                if ((this.ComponentIDField.Equals(value) != true)) {
                    this.ComponentIDField = value;
                    this.RaisePropertyChanged("ComponentID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobTicketID {
            get {
                return this.JobTicketIDField;
            }
            set {
                if ((this.JobTicketIDField.Equals(value) != true)) {
                    this.JobTicketIDField = value;
                    this.RaisePropertyChanged("JobTicketID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SubmitTime {
            get {
                return this.SubmitTimeField;
            }
            set {
                if ((this.SubmitTimeField.Equals(value) != true)) {
                    this.SubmitTimeField = value;
                    this.RaisePropertyChanged("SubmitTime");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
