namespace MusicLyric.JukeboxOnTheAirWS {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="INFO", Namespace="http://schemas.datacontract.org/2004/07/JukeboxOnTheAirWS")]
    public partial class INFO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string albumField;
        
        private string artistaField;
        
        private double durataField;
        
        private string genereField;
        
        private int indiceLibreriaField;
        
        private string testoField;
        
        private string titoloField;
        
        private string trackField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string album {
            get {
                return this.albumField;
            }
            set {
                if ((object.ReferenceEquals(this.albumField, value) != true)) {
                    this.albumField = value;
                    this.RaisePropertyChanged("album");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string artista {
            get {
                return this.artistaField;
            }
            set {
                if ((object.ReferenceEquals(this.artistaField, value) != true)) {
                    this.artistaField = value;
                    this.RaisePropertyChanged("artista");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double durata {
            get {
                return this.durataField;
            }
            set {
                if ((this.durataField.Equals(value) != true)) {
                    this.durataField = value;
                    this.RaisePropertyChanged("durata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string genere {
            get {
                return this.genereField;
            }
            set {
                if ((object.ReferenceEquals(this.genereField, value) != true)) {
                    this.genereField = value;
                    this.RaisePropertyChanged("genere");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int indiceLibreria {
            get {
                return this.indiceLibreriaField;
            }
            set {
                if ((this.indiceLibreriaField.Equals(value) != true)) {
                    this.indiceLibreriaField = value;
                    this.RaisePropertyChanged("indiceLibreria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string testo {
            get {
                return this.testoField;
            }
            set {
                if ((object.ReferenceEquals(this.testoField, value) != true)) {
                    this.testoField = value;
                    this.RaisePropertyChanged("testo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string titolo {
            get {
                return this.titoloField;
            }
            set {
                if ((object.ReferenceEquals(this.titoloField, value) != true)) {
                    this.titoloField = value;
                    this.RaisePropertyChanged("titolo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string track {
            get {
                return this.trackField;
            }
            set {
                if ((object.ReferenceEquals(this.trackField, value) != true)) {
                    this.trackField = value;
                    this.RaisePropertyChanged("track");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerInfo", Namespace="http://schemas.datacontract.org/2004/07/JukeboxOnTheAirWS")]
    public partial class ServerInfo : object {
    }
}
