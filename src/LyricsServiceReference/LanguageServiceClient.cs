namespace MusicLyric.LyricsServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LanguageServiceClient : System.ServiceModel.ClientBase<MusicLyric.LyricsServiceReference.LanguageService>, MusicLyric.LyricsServiceReference.LanguageService {
        
        private BeginOperationDelegate onBeginTranslateDelegate;
        
        private EndOperationDelegate onEndTranslateDelegate;
        
        private System.Threading.SendOrPostCallback onTranslateCompletedDelegate;
        
        public LanguageServiceClient() {
        }
        
        public event System.EventHandler<TranslateCompletedEventArgs> TranslateCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MusicLyric.LyricsServiceReference.LanguageService.BeginTranslate(string appId, string text, string from, string to, string contentType, string category, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTranslate(appId, text, from, to, contentType, category, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string MusicLyric.LyricsServiceReference.LanguageService.EndTranslate(System.IAsyncResult result) {
            return base.Channel.EndTranslate(result);
        }
        
        private System.IAsyncResult OnBeginTranslate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string appId = ((string)(inValues[0]));
            string text = ((string)(inValues[1]));
            string from = ((string)(inValues[2]));
            string to = ((string)(inValues[3]));
            string contentType = ((string)(inValues[4]));
            string category = ((string)(inValues[5]));
            return ((MusicLyric.LyricsServiceReference.LanguageService)(this)).BeginTranslate(appId, text, from, to, contentType, category, callback, asyncState);
        }
        
        private object[] OnEndTranslate(System.IAsyncResult result) {
            string retVal = ((MusicLyric.LyricsServiceReference.LanguageService)(this)).EndTranslate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTranslateCompleted(object state) {
            if ((this.TranslateCompleted != null)) {
                System.ServiceModel.ClientBase<MusicLyric.LyricsServiceReference.LanguageService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MusicLyric.LyricsServiceReference.LanguageService>.InvokeAsyncCompletedEventArgs)(state));
                this.TranslateCompleted(this, new TranslateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TranslateAsync(string appId, string text, string from, string to, string contentType, string category) {
            this.TranslateAsync(appId, text, from, to, contentType, category, null);
        }
        
        public void TranslateAsync(string appId, string text, string from, string to, string contentType, string category, object userState) {
            if ((this.onBeginTranslateDelegate == null)) {
                this.onBeginTranslateDelegate = new BeginOperationDelegate(this.OnBeginTranslate);
            }
            if ((this.onEndTranslateDelegate == null)) {
                this.onEndTranslateDelegate = new EndOperationDelegate(this.OnEndTranslate);
            }
            if ((this.onTranslateCompletedDelegate == null)) {
                this.onTranslateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTranslateCompleted);
            }
            base.InvokeAsync(this.onBeginTranslateDelegate, new object[] {
                        appId,
                        text,
                        from,
                        to,
                        contentType,
                        category}, this.onEndTranslateDelegate, this.onTranslateCompletedDelegate, userState);
        }
        
        protected override MusicLyric.LyricsServiceReference.LanguageService CreateChannel() {
            return new LanguageServiceClientChannel(this);
        }
        
        private class LanguageServiceClientChannel : System.ServiceModel.ClientBase<MusicLyric.LyricsServiceReference.LanguageService>.ChannelBase<MusicLyric.LyricsServiceReference.LanguageService>, MusicLyric.LyricsServiceReference.LanguageService {
            
            public LanguageServiceClientChannel(System.ServiceModel.ClientBase<MusicLyric.LyricsServiceReference.LanguageService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginTranslate(string appId, string text, string from, string to, string contentType, string category, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = appId;
                _args[1] = text;
                _args[2] = from;
                _args[3] = to;
                _args[4] = contentType;
                _args[5] = category;
                System.IAsyncResult _result = base.BeginInvoke("Translate", _args, callback, asyncState);
                return _result;
            }
            
            public string EndTranslate(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("Translate", _args, result)));
                return _result;
            }
        }
    }
}
