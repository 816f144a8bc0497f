/*
 * Sends lyric text to the Bing translation service on a worker thread and reports the result
 * through static events. GetDownload swaps the "[offset:" tag and the artist name for fixed
 * tokens. It then starts a thread that stores title, album and artist in static fields and calls
 * TranslateAsync. The completion handler passes the reply through GetResult, which restores the
 * tokens, and then raises DownloadComplete. Init must run first so that the handlers are attached.
 * Failures raise DownloadComplete with empty strings.
 */
using System;
using MusicLyric.LyricsServiceReference;
using System.Windows;
using System.Net;
using System.IO;
using System.Windows.Resources;
using System.Linq.Expressions;
using MusicLyric.BingTranslatorServiceReference;
using System.Threading;
namespace MusicLyric
{
    class DownloadTranslate
    {
        public delegate void OnDownloadCompleteHandler(DonwloadEventArgs e);
        public delegate void OnDownloadProgressHandler(DownloadProgressEventArgs e);

        static private LanguageServiceClient bingClient = new LanguageServiceClient();

        static private WebClient client = new WebClient();
        static Uri apiUrl;
        /// <summary>
        /// When true, the next cancelled OpenRead completion restarts the read from apiUrl.
        /// </summary>
        static bool isWaitingCancelEvent = false;

        /// <summary>
        /// Written by download on the worker thread and read by the completion handlers and
        /// GetResult, so every request shares these values.
        /// </summary>
        static string Artista = "", Album = "", TitoloBrano = "";

        public static void Init()
        {
            // Removing each handler before adding it leaves exactly one subscription, even when
            // Init is called more than once.
            client.OpenReadCompleted -= new OpenReadCompletedEventHandler(client_OpenReadCompleted);
            client.OpenReadCompleted += new OpenReadCompletedEventHandler(client_OpenReadCompleted);

            client.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);

            bingClient.TranslateCompleted -= new EventHandler<TranslateCompletedEventArgs>(bingClient_TranslateCompleted);
            bingClient.TranslateCompleted += new EventHandler<TranslateCompletedEventArgs>(bingClient_TranslateCompleted);
        }

        static void bingClient_TranslateCompleted(object sender, TranslateCompletedEventArgs e)
        {
            try
            {
                // Reading e.Result throws when the service call failed; the catch then reports
                // empty text with the stored metadata.
                RaiseEvent(GetResult(e.Result), TitoloBrano, Artista, Album);
            }
            catch
            {
                RaiseEvent("", TitoloBrano, Artista, Album);
            }
        }

        static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            RaiseEventDownloadProgress(e.ProgressPercentage);
        }

        static void client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                // Only a completion that was not cancelled and has a stream is read in full and
                // passed through GetResult.
                if (!e.Cancelled && e != null && e.Result != null)
                {

                    StreamReader sr = new StreamReader(e.Result);
                    RaiseEvent(GetResult(sr.ReadToEnd()), TitoloBrano, Artista, Album);
                }
                else
                {
                    if (e.Cancelled && isWaitingCancelEvent)
                    {
                        isWaitingCancelEvent = false;
                        client.OpenReadAsync(apiUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseEvent("", "", "", "");
            }
        }


        static public void CancelDownload()
        {
            try
            {
                if (client.IsBusy)
                {
                    client.CancelAsync();
                    isWaitingCancelEvent = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Undoes the masking done in GetDownload and puts each tag on its own line. For example,
        /// "[ti:a][ar:b]" becomes "\n[ti:a]\n[ar:b]". The tag token still matches after this step
        /// because the bracket stays in front of it. If any step throws, the input is returned
        /// unchanged.
        /// </summary>
        static string GetResult(string p)
        {
            try
            {
                string temp = p;

                temp = temp.Replace("[", "\n[");

                temp=temp.Replace("[1023771:", "[offset:");
                // When the stored artist is empty, every occurrence of the token is removed.
                temp = temp.Replace("260672", Artista);

                temp = ReplaceXMLChars.Replace(temp);

                return temp;

            }
            catch { return p; }

        }

        public static void GetDownload(string key, string testoDaTradurre, string Titolo, string Album, string Artista, string language)
        {
            try
            {
                // Masks these parts as tokens for the trip through the translator; GetResult
                // restores them.
                testoDaTradurre = testoDaTradurre.Replace("[offset:", "[1023771:"); 
                // The check is needed because string.Replace throws on an empty or null search
                // value.
                if (!string.IsNullOrEmpty(Artista))
                    testoDaTradurre = testoDaTradurre.Replace(Artista, "260672");

                // Starts a new thread for each request; the object array order must match the
                // indexes read in download.
                Thread th = new Thread(new ParameterizedThreadStart(download));
                th.Start(new object[] { key, testoDaTradurre, Titolo, Album, Artista, language});
            }
            catch { RaiseEvent("", "", "", ""); }
        }

        static void download(object obj)
        {
            object[] paramArray = (object[])obj;

            string key = (string)paramArray[0], testoDaTradurre = (string)paramArray[1];

            TitoloBrano = (string)paramArray[2];

            Album = (string)paramArray[3];

            Artista = (string)paramArray[4];

            string language = (string)paramArray[5];
            try
            {
                SendRequestToSito(key, testoDaTradurre, language);                
            }
            catch (System.Net.WebException webexc)
            {
                RaiseEvent("", "", "", "");
            }
            catch (Exception ex)
            {
                RaiseEvent("", "", "", "");
            }
        }

        static void SendRequestToSito(string key, string testoDaTradurre, string language)
        {
            try
            {
                // The reply arrives later in bingClient_TranslateCompleted, not here.
                bingClient.TranslateAsync(key, testoDaTradurre, "", language, "text/plain", "general");
            }
            catch (Exception ex)
            { 
                RaiseEvent("", "", "", "");
            }
        }       


        public static event OnDownloadCompleteHandler DownloadComplete;
        /// <summary>
        /// Does nothing without subscribers, and handlers run on whichever thread raised the
        /// completion.
        /// </summary>
        protected static void RaiseEvent(string testo, string titolo, string artista, string album)
        {
            if (DownloadComplete != null)
                DownloadComplete(new DonwloadEventArgs(testo, titolo, artista, album));
        }

        public static event OnDownloadProgressHandler DownloadProgress;
        protected static void RaiseEventDownloadProgress(int value)
        {
            if (DownloadProgress != null)
                DownloadProgress(new DownloadProgressEventArgs(value));
        }

    }
}
