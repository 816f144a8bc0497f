namespace MusicLyric.JukeboxOnTheAirWS {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class JunkeboxOnTheAirServiceClient : System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>, MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService {
        
        private BeginOperationDelegate onBeginGetLyricDelegate;
        
        private EndOperationDelegate onEndGetLyricDelegate;
        
        private System.Threading.SendOrPostCallback onGetLyricCompletedDelegate;

        private BeginOperationDelegate onBeginGetLyricFullPathDelegate;
        
        private EndOperationDelegate onEndGetLyricFullPathDelegate;
        
        private System.Threading.SendOrPostCallback onGetLyricFullPathCompletedDelegate;

        private BeginOperationDelegate onBeginGetListaBraniDelegate;
        
        private EndOperationDelegate onEndGetListaBraniDelegate;
        
        private System.Threading.SendOrPostCallback onGetListaBraniCompletedDelegate;

        private BeginOperationDelegate onBeginUpdatePlayListDelegate;
        
        private EndOperationDelegate onEndUpdatePlayListDelegate;
        
        private System.Threading.SendOrPostCallback onUpdatePlayListCompletedDelegate;

        private BeginOperationDelegate onBeginPlayFileDelegate;
        
        private EndOperationDelegate onEndPlayFileDelegate;
        
        private System.Threading.SendOrPostCallback onPlayFileCompletedDelegate;

        private BeginOperationDelegate onBeginGetServerInfoDelegate;
        
        private EndOperationDelegate onEndGetServerInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetServerInfoCompletedDelegate;

        private BeginOperationDelegate onBeginLyricsListDelegate;
        
        private EndOperationDelegate onEndLyricsListDelegate;
        
        private System.Threading.SendOrPostCallback onLyricsListCompletedDelegate;

        private BeginOperationDelegate onBeginGetZipFileDelegate;
        
        private EndOperationDelegate onEndGetZipFileDelegate;
        
        private System.Threading.SendOrPostCallback onGetZipFileCompletedDelegate;

        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public JunkeboxOnTheAirServiceClient() {
        }
        
        public JunkeboxOnTheAirServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public JunkeboxOnTheAirServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JunkeboxOnTheAirServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JunkeboxOnTheAirServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an " +
                            "HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetLyricCompletedEventArgs> GetLyricCompleted;
        
        public event System.EventHandler<GetLyricFullPathCompletedEventArgs> GetLyricFullPathCompleted;
        
        public event System.EventHandler<GetListaBraniCompletedEventArgs> GetListaBraniCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdatePlayListCompleted;
        
        public event System.EventHandler<PlayFileCompletedEventArgs> PlayFileCompleted;
        
        public event System.EventHandler<GetServerInfoCompletedEventArgs> GetServerInfoCompleted;
        
        public event System.EventHandler<LyricsListCompletedEventArgs> LyricsListCompleted;
        
        public event System.EventHandler<GetZipFileCompletedEventArgs> GetZipFileCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginGetLyric(string titolo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLyric(titolo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndGetLyric(System.IAsyncResult result) {
            return base.Channel.EndGetLyric(result);
        }
        
        private System.IAsyncResult OnBeginGetLyric(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string titolo = ((string)(inValues[0]));
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginGetLyric(titolo, callback, asyncState);
        }
        
        private object[] OnEndGetLyric(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndGetLyric(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLyricCompleted(object state) {
            if ((this.GetLyricCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLyricCompleted(this, new GetLyricCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLyricAsync(string titolo) {
            this.GetLyricAsync(titolo, null);
        }
        
        public void GetLyricAsync(string titolo, object userState) {
            if ((this.onBeginGetLyricDelegate == null)) {
                this.onBeginGetLyricDelegate = new BeginOperationDelegate(this.OnBeginGetLyric);
            }
            if ((this.onEndGetLyricDelegate == null)) {
                this.onEndGetLyricDelegate = new EndOperationDelegate(this.OnEndGetLyric);
            }
            if ((this.onGetLyricCompletedDelegate == null)) {
                this.onGetLyricCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLyricCompleted);
            }
            base.InvokeAsync(this.onBeginGetLyricDelegate, new object[] {
                        titolo}, this.onEndGetLyricDelegate, this.onGetLyricCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginGetLyricFullPath(string autore, string album, string titolo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLyricFullPath(autore, album, titolo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MusicLyric.JukeboxOnTheAirWS.INFO MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndGetLyricFullPath(System.IAsyncResult result) {
            return base.Channel.EndGetLyricFullPath(result);
        }
        
        private System.IAsyncResult OnBeginGetLyricFullPath(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string autore = ((string)(inValues[0]));
            string album = ((string)(inValues[1]));
            string titolo = ((string)(inValues[2]));
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginGetLyricFullPath(autore, album, titolo, callback, asyncState);
        }
        
        private object[] OnEndGetLyricFullPath(System.IAsyncResult result) {
            MusicLyric.JukeboxOnTheAirWS.INFO retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndGetLyricFullPath(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLyricFullPathCompleted(object state) {
            if ((this.GetLyricFullPathCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLyricFullPathCompleted(this, new GetLyricFullPathCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetLyricFullPathAsync(string autore, string album, string titolo) {
            this.GetLyricFullPathAsync(autore, album, titolo, null);
        }
        
        public void GetLyricFullPathAsync(string autore, string album, string titolo, object userState) {
            if ((this.onBeginGetLyricFullPathDelegate == null)) {
                this.onBeginGetLyricFullPathDelegate = new BeginOperationDelegate(this.OnBeginGetLyricFullPath);
            }
            if ((this.onEndGetLyricFullPathDelegate == null)) {
                this.onEndGetLyricFullPathDelegate = new EndOperationDelegate(this.OnEndGetLyricFullPath);
            }
            if ((this.onGetLyricFullPathCompletedDelegate == null)) {
                this.onGetLyricFullPathCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLyricFullPathCompleted);
            }
            base.InvokeAsync(this.onBeginGetLyricFullPathDelegate, new object[] {
                        autore,
                        album,
                        titolo}, this.onEndGetLyricFullPathDelegate, this.onGetLyricFullPathCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginGetListaBrani(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetListaBrani(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<MusicLyric.JukeboxOnTheAirWS.INFO> MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndGetListaBrani(System.IAsyncResult result) {
            return base.Channel.EndGetListaBrani(result);
        }
        
        private System.IAsyncResult OnBeginGetListaBrani(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginGetListaBrani(callback, asyncState);
        }
        
        private object[] OnEndGetListaBrani(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<MusicLyric.JukeboxOnTheAirWS.INFO> retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndGetListaBrani(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetListaBraniCompleted(object state) {
            if ((this.GetListaBraniCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetListaBraniCompleted(this, new GetListaBraniCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetListaBraniAsync() {
            this.GetListaBraniAsync(null);
        }
        
        public void GetListaBraniAsync(object userState) {
            if ((this.onBeginGetListaBraniDelegate == null)) {
                this.onBeginGetListaBraniDelegate = new BeginOperationDelegate(this.OnBeginGetListaBrani);
            }
            if ((this.onEndGetListaBraniDelegate == null)) {
                this.onEndGetListaBraniDelegate = new EndOperationDelegate(this.OnEndGetListaBrani);
            }
            if ((this.onGetListaBraniCompletedDelegate == null)) {
                this.onGetListaBraniCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetListaBraniCompleted);
            }
            base.InvokeAsync(this.onBeginGetListaBraniDelegate, null, this.onEndGetListaBraniDelegate, this.onGetListaBraniCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginUpdatePlayList(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePlayList(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndUpdatePlayList(System.IAsyncResult result) {
            base.Channel.EndUpdatePlayList(result);
        }
        
        private System.IAsyncResult OnBeginUpdatePlayList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginUpdatePlayList(callback, asyncState);
        }
        
        private object[] OnEndUpdatePlayList(System.IAsyncResult result) {
            ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndUpdatePlayList(result);
            return null;
        }
        
        private void OnUpdatePlayListCompleted(object state) {
            if ((this.UpdatePlayListCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdatePlayListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdatePlayListAsync() {
            this.UpdatePlayListAsync(null);
        }
        
        public void UpdatePlayListAsync(object userState) {
            if ((this.onBeginUpdatePlayListDelegate == null)) {
                this.onBeginUpdatePlayListDelegate = new BeginOperationDelegate(this.OnBeginUpdatePlayList);
            }
            if ((this.onEndUpdatePlayListDelegate == null)) {
                this.onEndUpdatePlayListDelegate = new EndOperationDelegate(this.OnEndUpdatePlayList);
            }
            if ((this.onUpdatePlayListCompletedDelegate == null)) {
                this.onUpdatePlayListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdatePlayListCompleted);
            }
            base.InvokeAsync(this.onBeginUpdatePlayListDelegate, null, this.onEndUpdatePlayListDelegate, this.onUpdatePlayListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginPlayFile(int indice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPlayFile(indice, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MusicLyric.JukeboxOnTheAirWS.INFO MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndPlayFile(System.IAsyncResult result) {
            return base.Channel.EndPlayFile(result);
        }
        
        private System.IAsyncResult OnBeginPlayFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int indice = ((int)(inValues[0]));
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginPlayFile(indice, callback, asyncState);
        }
        
        private object[] OnEndPlayFile(System.IAsyncResult result) {
            MusicLyric.JukeboxOnTheAirWS.INFO retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndPlayFile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPlayFileCompleted(object state) {
            if ((this.PlayFileCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.PlayFileCompleted(this, new PlayFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PlayFileAsync(int indice) {
            this.PlayFileAsync(indice, null);
        }
        
        public void PlayFileAsync(int indice, object userState) {
            if ((this.onBeginPlayFileDelegate == null)) {
                this.onBeginPlayFileDelegate = new BeginOperationDelegate(this.OnBeginPlayFile);
            }
            if ((this.onEndPlayFileDelegate == null)) {
                this.onEndPlayFileDelegate = new EndOperationDelegate(this.OnEndPlayFile);
            }
            if ((this.onPlayFileCompletedDelegate == null)) {
                this.onPlayFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPlayFileCompleted);
            }
            base.InvokeAsync(this.onBeginPlayFileDelegate, new object[] {
                        indice}, this.onEndPlayFileDelegate, this.onPlayFileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginGetServerInfo(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServerInfo(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MusicLyric.JukeboxOnTheAirWS.ServerInfo MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndGetServerInfo(System.IAsyncResult result) {
            return base.Channel.EndGetServerInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetServerInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginGetServerInfo(callback, asyncState);
        }
        
        private object[] OnEndGetServerInfo(System.IAsyncResult result) {
            MusicLyric.JukeboxOnTheAirWS.ServerInfo retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndGetServerInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServerInfoCompleted(object state) {
            if ((this.GetServerInfoCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServerInfoCompleted(this, new GetServerInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServerInfoAsync() {
            this.GetServerInfoAsync(null);
        }
        
        public void GetServerInfoAsync(object userState) {
            if ((this.onBeginGetServerInfoDelegate == null)) {
                this.onBeginGetServerInfoDelegate = new BeginOperationDelegate(this.OnBeginGetServerInfo);
            }
            if ((this.onEndGetServerInfoDelegate == null)) {
                this.onEndGetServerInfoDelegate = new EndOperationDelegate(this.OnEndGetServerInfo);
            }
            if ((this.onGetServerInfoCompletedDelegate == null)) {
                this.onGetServerInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServerInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetServerInfoDelegate, null, this.onEndGetServerInfoDelegate, this.onGetServerInfoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginLyricsList(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLyricsList(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndLyricsList(System.IAsyncResult result) {
            return base.Channel.EndLyricsList(result);
        }
        
        private System.IAsyncResult OnBeginLyricsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginLyricsList(callback, asyncState);
        }
        
        private object[] OnEndLyricsList(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndLyricsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLyricsListCompleted(object state) {
            if ((this.LyricsListCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.LyricsListCompleted(this, new LyricsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LyricsListAsync() {
            this.LyricsListAsync(null);
        }
        
        public void LyricsListAsync(object userState) {
            if ((this.onBeginLyricsListDelegate == null)) {
                this.onBeginLyricsListDelegate = new BeginOperationDelegate(this.OnBeginLyricsList);
            }
            if ((this.onEndLyricsListDelegate == null)) {
                this.onEndLyricsListDelegate = new EndOperationDelegate(this.OnEndLyricsList);
            }
            if ((this.onLyricsListCompletedDelegate == null)) {
                this.onLyricsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLyricsListCompleted);
            }
            base.InvokeAsync(this.onBeginLyricsListDelegate, null, this.onEndLyricsListDelegate, this.onLyricsListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.BeginGetZipFile(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZipFile(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        byte[] MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService.EndGetZipFile(System.IAsyncResult result) {
            return base.Channel.EndGetZipFile(result);
        }
        
        private System.IAsyncResult OnBeginGetZipFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).BeginGetZipFile(callback, asyncState);
        }
        
        private object[] OnEndGetZipFile(System.IAsyncResult result) {
            byte[] retVal = ((MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService)(this)).EndGetZipFile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetZipFileCompleted(object state) {
            if ((this.GetZipFileCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetZipFileCompleted(this, new GetZipFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetZipFileAsync() {
            this.GetZipFileAsync(null);
        }
        
        public void GetZipFileAsync(object userState) {
            if ((this.onBeginGetZipFileDelegate == null)) {
                this.onBeginGetZipFileDelegate = new BeginOperationDelegate(this.OnBeginGetZipFile);
            }
            if ((this.onEndGetZipFileDelegate == null)) {
                this.onEndGetZipFileDelegate = new EndOperationDelegate(this.OnEndGetZipFile);
            }
            if ((this.onGetZipFileCompletedDelegate == null)) {
                this.onGetZipFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZipFileCompleted);
            }
            base.InvokeAsync(this.onBeginGetZipFileDelegate, null, this.onEndGetZipFileDelegate, this.onGetZipFileCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService CreateChannel() {
            return new JunkeboxOnTheAirServiceClientChannel(this);
        }
        
        private class JunkeboxOnTheAirServiceClientChannel : System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>.ChannelBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService>, MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService {
            
            public JunkeboxOnTheAirServiceClientChannel(System.ServiceModel.ClientBase<MusicLyric.JukeboxOnTheAirWS.IJunkeboxOnTheAirService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetLyric(string titolo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = titolo;
                System.IAsyncResult _result = base.BeginInvoke("GetLyric", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<string> EndGetLyric(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("GetLyric", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLyricFullPath(string autore, string album, string titolo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = autore;
                _args[1] = album;
                _args[2] = titolo;
                System.IAsyncResult _result = base.BeginInvoke("GetLyricFullPath", _args, callback, asyncState);
                return _result;
            }
            
            public MusicLyric.JukeboxOnTheAirWS.INFO EndGetLyricFullPath(System.IAsyncResult result) {
                object[] _args = new object[0];
                MusicLyric.JukeboxOnTheAirWS.INFO _result = ((MusicLyric.JukeboxOnTheAirWS.INFO)(base.EndInvoke("GetLyricFullPath", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetListaBrani(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetListaBrani", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<MusicLyric.JukeboxOnTheAirWS.INFO> EndGetListaBrani(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<MusicLyric.JukeboxOnTheAirWS.INFO> _result = ((System.Collections.ObjectModel.ObservableCollection<MusicLyric.JukeboxOnTheAirWS.INFO>)(base.EndInvoke("GetListaBrani", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdatePlayList(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("UpdatePlayList", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdatePlayList(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdatePlayList", _args, result);
            }
            
            public System.IAsyncResult BeginPlayFile(int indice, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = indice;
                System.IAsyncResult _result = base.BeginInvoke("PlayFile", _args, callback, asyncState);
                return _result;
            }
            
            public MusicLyric.JukeboxOnTheAirWS.INFO EndPlayFile(System.IAsyncResult result) {
                object[] _args = new object[0];
                MusicLyric.JukeboxOnTheAirWS.INFO _result = ((MusicLyric.JukeboxOnTheAirWS.INFO)(base.EndInvoke("PlayFile", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetServerInfo(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetServerInfo", _args, callback, asyncState);
                return _result;
            }
            
            public MusicLyric.JukeboxOnTheAirWS.ServerInfo EndGetServerInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                MusicLyric.JukeboxOnTheAirWS.ServerInfo _result = ((MusicLyric.JukeboxOnTheAirWS.ServerInfo)(base.EndInvoke("GetServerInfo", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLyricsList(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("LyricsList", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<string> EndLyricsList(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("LyricsList", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetZipFile(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetZipFile", _args, callback, asyncState);
                return _result;
            }
            
            public byte[] EndGetZipFile(System.IAsyncResult result) {
                object[] _args = new object[0];
                byte[] _result = ((byte[])(base.EndInvoke("GetZipFile", _args, result)));
                return _result;
            }
        }
    }
}
