namespace MusicLyric.JukeboxOnTheAirWS {
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JukeboxOnTheAirWS.IJunkeboxOnTheAirService")]
    public interface IJunkeboxOnTheAirService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/GetLyric", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/GetLyricResponse")]
        System.IAsyncResult BeginGetLyric(string titolo, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetLyric(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/GetLyricFullPath", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/GetLyricFullPathResponse")]
        System.IAsyncResult BeginGetLyricFullPath(string autore, string album, string titolo, System.AsyncCallback callback, object asyncState);
        
        INFO EndGetLyricFullPath(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/GetListaBrani", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/GetListaBraniResponse")]
        System.IAsyncResult BeginGetListaBrani(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<INFO> EndGetListaBrani(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/UpdatePlayList", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/UpdatePlayListResponse")]
        System.IAsyncResult BeginUpdatePlayList(System.AsyncCallback callback, object asyncState);
        
        void EndUpdatePlayList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/PlayFile", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/PlayFileResponse")]
        System.IAsyncResult BeginPlayFile(int indice, System.AsyncCallback callback, object asyncState);
        
        INFO EndPlayFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/GetServerInfo", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/GetServerInfoResponse")]
        System.IAsyncResult BeginGetServerInfo(System.AsyncCallback callback, object asyncState);
        
        ServerInfo EndGetServerInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/LyricsList", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/LyricsListResponse")]
        System.IAsyncResult BeginLyricsList(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndLyricsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IJunkeboxOnTheAirService/GetZipFile", ReplyAction="http://tempuri.org/IJunkeboxOnTheAirService/GetZipFileResponse")]
        System.IAsyncResult BeginGetZipFile(System.AsyncCallback callback, object asyncState);
        
        byte[] EndGetZipFile(System.IAsyncResult result);
    }
}
