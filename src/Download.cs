/*
 * Fetches song lyrics over HTTP on a background thread and reports them through static events. A
 * caller first runs Init to hook the shared WebClient's completion and progress events, then calls
 * GetDownload. A new thread stores the title, artist and album in static fields and builds the
 * request URL. The completion handler reads the response page, cuts out the lyrics and decodes
 * HTML entities through ReplaceXMLChars before raising DownloadComplete. If a request is already
 * running, the new one cancels it and the handler restarts with the latest URL; failures arrive as
 * a DownloadComplete whose four strings are all empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Net;
using System.IO;
using System.Collections.Generic;
using MusicLyric;
using System.Threading;

namespace MusicLyric
{
    /// <summary>
    /// Payload of DownloadComplete: the decoded lyrics plus the title, artist and album of the
    /// request. All four fields empty means the download or parsing failed. Empty lyrics with the
    /// names filled in means the page was read but no lyrics block was found in it.
    /// </summary>
    internal class DonwloadEventArgs
    {
        public String Testo;
        public String Titolo;
        public String Artista;
        public String Album;
        public DonwloadEventArgs(String testo,String titolo,string artista,string album)
        {
            Testo = testo;
            Titolo = titolo;
            Artista = artista;
            Album = album;
        }
    }

    /// <summary>
    /// Payload of DownloadProgress, carrying WebClient's progress percentage unchanged.
    /// </summary>
    internal class DownloadProgressEventArgs
    {
        public int Value;
        public DownloadProgressEventArgs(int value)
        {
            Value = value;
        }
    }

    internal  class Download
    {
        /// <summary>
        /// One client is shared by every request, so only one download can be in flight at a time.
        /// Its IsBusy state decides whether a new request starts at once or cancels the running one
        /// first.
        /// </summary>
        static WebClient client = new WebClient();
        /// <summary>
        /// Last URL built by SendRequestToSito. The completion handler reuses it to restart after a
        /// cancel, so the retry always targets the most recent request.
        /// </summary>
        static Uri apiUrl;
        //This flag set to true when CancelAsync call and need retry download lyrics
        static bool isWaitingCancelEvent = false;
        /// <summary>
        /// Metadata of the latest request, written by download and read when a response arrives. A
        /// result is labelled with whatever was requested last.
        /// </summary>
        static string Artista = "";
        static string Album = "";
        static string TitoloBrano = "";

        /// <summary>
        /// Must run before GetDownload, or a response is never turned into a DownloadComplete.
        /// Removing each handler before adding it keeps exactly one subscription even if Init is
        /// called repeatedly, so one response never raises the events twice.
        /// </summary>
        public static void Init()
        {
            client.OpenReadCompleted -= new OpenReadCompletedEventHandler(client_OpenReadCompleted);
            client.OpenReadCompleted += new OpenReadCompletedEventHandler(client_OpenReadCompleted);

            client.DownloadProgressChanged -= new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
        }

        /// <summary>
        /// Forwards the percentage, normally 0 to 100, to DownloadProgress subscribers.
        /// </summary>
        static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            RaiseEventDownloadProgress(e.ProgressPercentage);
            
        }

        /// <summary>
        /// Runs when OpenReadAsync finishes. A normal response becomes lyrics. A cancellation
        /// either restarts the request, when SendRequestToSito asked for a retry, or is dropped,
        /// when CancelDownload stopped it.
        /// </summary>
        static void client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {

            try
            {
                if (!e.Cancelled && e != null && e.Result != null)
                {
                    // If the request failed, reading e.Result throws and the catch below reports
                    // an empty result. The reader disposes the response stream once the whole page
                    // has been read into one string.
                    using (StreamReader read = new StreamReader(e.Result))
                        RaiseEvent(GetTextAreaVal(read.ReadToEnd()), TitoloBrano, Artista, Album);
                }
                else //CancelEvent get if the user return to the main page while download
                {
                    // The flag is cleared before restarting, so a later cancellation does not
                    // trigger another retry unless SendRequestToSito sets the flag again.
                    if (e.Cancelled && isWaitingCancelEvent)
                    {
                        isWaitingCancelEvent = false;
                        client.OpenReadAsync(apiUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while reading or parsing becomes a DownloadComplete with four empty
                // strings, the failure signal subscribers look for.
                RaiseEvent("", "", "", "");
            }
        }

        //method for start download
        public static void GetDownload(string titolo, string artista, string album)
        {
            try
            {
                // The request runs on its own thread, so the caller returns at once.
                // ParameterizedThreadStart takes a single object, so the three values travel in an
                // array, and download unpacks them by the same positions: 0 title, 1 artist, 2
                // album.
                Thread t = new Thread(new ParameterizedThreadStart(download));
                object[] paramArray = new object[3];
                paramArray[0] = titolo;
                paramArray[1] = artista;
                paramArray[2] = album;
                t.Start(paramArray);
            }
            catch 
            {
                // Only a failure to create or start the thread lands here. Network errors are
                // reported later, from download, SendRequestToSito or the completion handler.
                RaiseEvent("", "", "", "");
            }
      
        }

        public delegate void OnDownloadCompleteHandler(DonwloadEventArgs e);
        /// <summary>
        /// Carries both results and failures. Subscribers may be called from the worker thread or
        /// from a WebClient callback, not necessarily from the thread that called GetDownload.
        /// </summary>
        public static event OnDownloadCompleteHandler DownloadComplete;
        /// <summary>
        /// Does nothing when no one has subscribed.
        /// </summary>
        protected static void RaiseEvent(string testo,string titolo,string artista,string album)
        {
            if (DownloadComplete != null)
            {
                DownloadComplete(new DonwloadEventArgs(testo,titolo,artista,album));
            }
        }

        public delegate void OnDownloadProgressHandler(DownloadProgressEventArgs e);
        public static event OnDownloadProgressHandler DownloadProgress;
        /// <summary>
        /// Does nothing when no one has subscribed.
        /// </summary>
        protected static void RaiseEventDownloadProgress(int value)
        {
            if (DownloadProgress != null)
            {
                DownloadProgress(new DownloadProgressEventArgs(value));
            }
        }
        //Method run on thread and execute send request to website and get text of lyrics song, raise End event if the lyrics are solved
        private static void download(object obj)
        {
            // Unpacks the array built in GetDownload. The order must match it: title, artist,
            // album.
            object[] paramArray = (object[])obj;
            string titolo = (string)paramArray[0];
            string artista = (string)paramArray[1];
            string album = (string)paramArray[2];
            // Stored before the request starts, so the completion handler can attach them to the
            // result.
            Artista = artista;
            Album = album;
            TitoloBrano = titolo;
            try
            {

                // The argument order here is artist first, then title, the reverse of
                // GetDownload's parameters.
                SendRequestToSito(artista, titolo);
            }
            catch (WebException ex)
            {
                // Both catches report the same empty result. SendRequestToSito catches its own
                // errors, so these are reached only by an exception that escapes it.
                RaiseEvent("", "", "", "");
            }
            catch (Exception ex)
            {
                RaiseEvent("", "", "", "");
            }
        }

        //Manage cancel lyrics download, the cancel not fire this message if the download progress
        public static void CancelDownload()
        {
            try
            {
                // Only an active request is cancelled; when nothing is running, the call does
                // nothing.
                if (client.IsBusy)
                {
                    client.CancelAsync();
                    // Clearing the flag makes the completion handler treat the cancellation as
                    // final instead of restarting a pending request. Errors from cancelling are
                    // swallowed, so the caller never sees them.
                    isWaitingCancelEvent = false;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Starts the HTTP request. If one is still running, it cancels that request instead and
        /// leaves the restart to client_OpenReadCompleted.
        /// </summary>
        private static void SendRequestToSito(string artist, string song)
        {
            try
            {
                //Download lyrics song from website 
                apiUrl = new Uri("http://www.wodemp3.com/showlrc.php?title=" + Uri.EscapeDataString(song ?? "") + "&artist=" + Uri.EscapeDataString(artist ?? ""), UriKind.Absolute);
                // apiUrl is rebuilt before the busy check, so a retry after a cancel uses these
                // new values. A null title or artist becomes an empty parameter, and both are
                // percent-encoded, so spaces or an & in a name cannot break the query string.
                if (!client.IsBusy)
                {
                    client.OpenReadAsync(apiUrl);
                    isWaitingCancelEvent = false;
                }
                else
                {
                    // The flag is set before CancelAsync so it is already true when the cancelled
                    // completion arrives. Example: request A is running and GetDownload is called
                    // for B. apiUrl becomes B's URL, A is cancelled, and the handler then starts
                    // B.
                    isWaitingCancelEvent = true;

                    client.CancelAsync();
                }

            }
            catch (Exception ex)
            {
                // Errors while building the URI or starting the request are reported as an empty
                // result.
                RaiseEvent("", "", "", "");
            }
             
        }

        //Method that return lyrics song from the response stream
        private static string GetTextAreaVal(string html)
        {
            // Finds the marker "selectlrc", then the first > after it, which ends that tag, then
            // the next </textarea>; the text between them is the lyrics. The 9 skipped is the
            // marker's length. Example: in "<textarea id=selectlrc>ab</textarea>" the marker is at
            // 13, the > at 22 and the closing tag at 25, so Substring(23, 2) yields "ab".
            int indexStart = html.IndexOf("selectlrc");
            if (indexStart == -1)
                return "";
            int indexEnd = html.IndexOf(">", indexStart + 9);
            int startLyrics = html.IndexOf("</textarea>", indexEnd + 1);
            // A missing bound means the page has an unexpected layout, and it yields empty lyrics
            // rather than an exception. When no > is found, the closing-tag search starts from 0,
            // and this check then discards that result.
            if (indexEnd == -1 || startLyrics == -1)
                return "";
            var substring = html.Substring(indexEnd + 1, startLyrics - (indexEnd + 1));
            // Entities are decoded only after the bounds are found, so an encoded &lt; inside the
            // lyrics cannot be mistaken for markup.
            return ReplaceXMLChars.Replace(substring);
        }

       
    }

        //Class for convert HTML encode to IT
        //&ograve;-->ò
    internal static class ReplaceXMLChars
    {
        /// <summary>
        /// Entity-to-text table, filled by Init on the first Replace call that needs it. Keys cover
        /// named and decimal forms, and again the same forms written with a fullwidth ampersand.
        /// The soft-hyphen entries map to an empty string, so they are removed.
        /// </summary>
        static Dictionary<string, string> dict = new Dictionary<string, string>();
        /// <summary>
        /// Adds every key once. Running it a second time would throw on duplicate keys, which is
        /// why Replace calls it only while the table is empty.
        /// </summary>
        private static void Init()
        {
            // Named entities for the Latin-1 range, followed further down by the same characters
            // in decimal form.
            dict.Add("&quot;", "\u0022");
            dict.Add("&apos;", "\u0027");
            dict.Add("&lt;", "\u003c");
            dict.Add("&gt;", "\u003e");
            dict.Add("&nbsp;", "\u00a0");
            dict.Add("&iexcl;", "\u00a1");
            dict.Add("&cent;", "\u00a2");
            dict.Add("&pound;", "\u00a3");
            dict.Add("&curren;", "\u00a4");
            dict.Add("&yen;", "\u00a5");
            dict.Add("&brvbar;", "\u00a6");
            dict.Add("&sect;", "\u00a7");
            dict.Add("&uml;", "\u00a8");
            dict.Add("&copy;", "\u00a9");
            dict.Add("&ordf;", "\u00aa");
            dict.Add("&laquo;", "\u00ab");
            dict.Add("&not;", "\u00ac");
            dict.Add("&shy;", "");
            dict.Add("&reg;", "\u00ae");
            dict.Add("&macr;", "\u00af");
            dict.Add("&deg;", "\u00b0");
            dict.Add("&plusmn;", "\u00b1");
            dict.Add("&sup2;", "\u00b2");
            dict.Add("&sup3;", "\u00b3");
            dict.Add("&acute;", "\u0027");
            dict.Add("&micro;", "\u00b5");
            dict.Add("&para;", "\u00b6");
            dict.Add("&middot;", "\u00b7");
            dict.Add("&cedil;", "\u00b8");
            dict.Add("&sup1;", "\u00b9");
            dict.Add("&ordm;", "\u00ba");
            dict.Add("&raquo;", "\u00bb");
            dict.Add("&frac14;", "\u00bc");
            dict.Add("&frac12;", "\u00bd");
            dict.Add("&frac34;", "\u00be");
            dict.Add("&iquest;", "\u00bf");
            dict.Add("&times;", "\u00d7");
            dict.Add("&divide;", "\u00f7");
            dict.Add("&Agrave;", "\u00c0");
            dict.Add("&Aacute;", "\u00c1");
            dict.Add("&Acirc;", "\u00c2");
            dict.Add("&Atilde;", "\u00c3");
            dict.Add("&Auml;", "\u00c4");
            dict.Add("&Aring;", "\u00c5");
            dict.Add("&AElig;", "\u00c6");
            dict.Add("&Ccedil;", "\u00c7");
            dict.Add("&Egrave;", "\u00c8");
            dict.Add("&Eacute;", "\u00c9");
            dict.Add("&Ecirc;", "\u00ca");
            dict.Add("&Euml;", "\u00cb");
            dict.Add("&Igrave;", "\u00cc");
            dict.Add("&Iacute;", "\u00cd");
            dict.Add("&Icirc;", "\u00ce");
            dict.Add("&Iuml;", "\u00cf");
            dict.Add("&ETH;", "\u00d0");
            dict.Add("&Ntilde;", "\u00d1");
            dict.Add("&Ograve;", "\u00d2");
            dict.Add("&Oacute;", "\u00d3");
            dict.Add("&Ocirc;", "\u00d4");
            dict.Add("&Otilde;", "\u00d5");
            dict.Add("&Ouml;", "\u00d6");
            dict.Add("&Oslash;", "\u00d8");
            dict.Add("&Ugrave;", "\u00d9");
            dict.Add("&Uacute;", "\u00da");
            dict.Add("&Ucirc;", "\u00db");
            dict.Add("&Uuml;", "\u00dc");
            dict.Add("&Yacute;", "\u00dd");
            dict.Add("&THORN;", "\u00de");
            dict.Add("&szlig;", "\u00df");
            dict.Add("&agrave;", "\u00e0");
            dict.Add("&aacute;", "\u00e1");
            dict.Add("&acirc;", "\u00e2");
            dict.Add("&atilde;", "\u00e3");
            dict.Add("&auml;", "\u00e4");
            dict.Add("&aring;", "\u00e5");
            dict.Add("&aelig;", "\u00e6");
            dict.Add("&ccedil;", "\u00e7");
            dict.Add("&egrave;", "\u00e8");
            dict.Add("&eacute;", "\u00e9");
            dict.Add("&ecirc;", "\u00ea");
            dict.Add("&euml;", "\u00eb");
            dict.Add("&igrave;", "\u00ec");
            dict.Add("&iacute;", "\u00ed");
            dict.Add("&icirc;", "\u00ee");
            dict.Add("&iuml;", "\u00ef");
            dict.Add("&eth;", "\u00f0");
            dict.Add("&ntilde;", "\u00f1");
            dict.Add("&ograve;", "\u00f2");
            dict.Add("&oacute;", "\u00f3");
            dict.Add("&ocirc;", "\u00f4");
            dict.Add("&otilde;", "\u00f5");
            dict.Add("&ouml;", "\u00f6");
            dict.Add("&oslash;", "\u00f8");
            dict.Add("&ugrave;", "\u00f9");
            dict.Add("&uacute;", "\u00fa");
            dict.Add("&ucirc;", "\u00fb");
            dict.Add("&uuml;", "\u00fc");
            dict.Add("&yacute;", "\u00fd");
            dict.Add("&thorn;", "\u00fe");
            dict.Add("&yuml;", "\u00ff");
            dict.Add("&#34;", "\u0022");
            dict.Add("&#39;", "\u0027");
            dict.Add("&#60;", "\u003c");
            dict.Add("&#62;", "\u003e");
            dict.Add("&#160;", "\u00a0");
            dict.Add("&#161;", "\u00a1");
            dict.Add("&#162;", "\u00a2");
            dict.Add("&#163;", "\u00a3");
            dict.Add("&#164;", "\u00a4");
            dict.Add("&#165;", "\u00a5");
            dict.Add("&#166;", "\u00a6");
            dict.Add("&#167;", "\u00a7");
            dict.Add("&#168;", "\u00a8");
            dict.Add("&#169;", "\u00a9");
            dict.Add("&#170;", "\u00aa");
            dict.Add("&#171;", "\u00ab");
            dict.Add("&#172;", "\u00ac");
            dict.Add("&#173;", "");
            dict.Add("&#174;", "\u00ae");
            dict.Add("&#175;", "\u00af");
            dict.Add("&#176;", "\u00b0");
            dict.Add("&#177;", "\u00b1");
            dict.Add("&#178;", "\u00b2");
            dict.Add("&#179;", "\u00b3");
            dict.Add("&#180;", "\u00b4");
            dict.Add("&#181;", "\u00b5");
            dict.Add("&#182;", "\u00b6");
            dict.Add("&#183;", "\u00b7");
            dict.Add("&#184;", "\u00b8");
            dict.Add("&#185;", "\u00b9");
            dict.Add("&#186;", "\u00ba");
            dict.Add("&#187;", "\u00bb");
            dict.Add("&#188;", "\u00bc");
            dict.Add("&#189;", "\u00bd");
            dict.Add("&#190;", "\u00be");
            dict.Add("&#191;", "\u00bf");
            dict.Add("&#215;", "\u00d7");
            dict.Add("&#247;", "\u00f7");
            dict.Add("&#192;", "\u00c0");
            dict.Add("&#193;", "\u00c1");
            dict.Add("&#194;", "\u00c2");
            dict.Add("&#195;", "\u00c3");
            dict.Add("&#196;", "\u00c4");
            dict.Add("&#197;", "\u00c5");
            dict.Add("&#198;", "\u00c6");
            dict.Add("&#199;", "\u00c7");
            dict.Add("&#200;", "\u00c8");
            dict.Add("&#201;", "\u00c9");
            dict.Add("&#202;", "\u00ca");
            dict.Add("&#203;", "\u00cb");
            dict.Add("&#204;", "\u00cc");
            dict.Add("&#205;", "\u00cd");
            dict.Add("&#206;", "\u00ce");
            dict.Add("&#207;", "\u00cf");
            dict.Add("&#208;", "\u00d0");
            dict.Add("&#209;", "\u00d1");
            dict.Add("&#210;", "\u00d2");
            dict.Add("&#211;", "\u00d3");
            dict.Add("&#212;", "\u00d4");
            dict.Add("&#213;", "\u00d5");
            dict.Add("&#214;", "\u00d6");
            dict.Add("&#216;", "\u00d8");
            dict.Add("&#217;", "\u00d9");
            dict.Add("&#218;", "\u00da");
            dict.Add("&#219;", "\u00db");
            dict.Add("&#220;", "\u00dc");
            dict.Add("&#221;", "\u00dd");
            dict.Add("&#222;", "\u00de");
            dict.Add("&#223;", "\u00df");
            dict.Add("&#224;", "\u00e0");
            dict.Add("&#225;", "\u00e1");
            dict.Add("&#226;", "\u00e2");
            dict.Add("&#227;", "\u00e3");
            dict.Add("&#228;", "\u00e4");
            dict.Add("&#229;", "\u00e5");
            dict.Add("&#230;", "\u00e6");
            dict.Add("&#231;", "\u00e7");
            dict.Add("&#232;", "\u00e8");
            dict.Add("&#233;", "\u00e9");
            dict.Add("&#234;", "\u00ea");
            dict.Add("&#235;", "\u00eb");
            dict.Add("&#236;", "\u00ec");
            dict.Add("&#237;", "\u00ed");
            dict.Add("&#238;", "\u00ee");
            dict.Add("&#239;", "\u00ef");
            dict.Add("&#240;", "\u00f0");
            dict.Add("&#241;", "\u00f1");
            dict.Add("&#242;", "\u00f2");
            dict.Add("&#243;", "\u00f3");
            dict.Add("&#244;", "\u00f4");
            dict.Add("&#245;", "\u00f5");
            dict.Add("&#246;", "\u00f6");
            dict.Add("&#248;", "\u00f8");
            dict.Add("&#249;", "\u00f9");
            dict.Add("&#250;", "\u00fa");
            dict.Add("&#251;", "\u00fb");
            dict.Add("&#252;", "\u00fc");
            dict.Add("&#253;", "\u00fd");
            dict.Add("&#254;", "\u00fe");
            dict.Add("&#255;", "\u00ff");
            // The same set again, written with the fullwidth ampersand and mapping to the same
            // characters.
            dict.Add("＆quot;", "\u0022");
            dict.Add("＆apos;", "\u0027");
            dict.Add("＆lt;", "\u003c");
            dict.Add("＆gt;", "\u003e");
            dict.Add("＆nbsp;", "\u00a0");
            dict.Add("＆iexcl;", "\u00a1");
            dict.Add("＆cent;", "\u00a2");
            dict.Add("＆pound;", "\u00a3");
            dict.Add("＆curren;", "\u00a4");
            dict.Add("＆yen;", "\u00a5");
            dict.Add("＆brvbar;", "\u00a6");
            dict.Add("＆sect;", "\u00a7");
            dict.Add("＆uml;", "\u00a8");
            dict.Add("＆copy;", "\u00a9");
            dict.Add("＆ordf;", "\u00aa");
            dict.Add("＆laquo;", "\u00ab");
            dict.Add("＆not;", "\u00ac");
            dict.Add("＆shy;", "");
            dict.Add("＆reg;", "\u00ae");
            dict.Add("＆macr;", "\u00af");
            dict.Add("＆deg;", "\u00b0");
            dict.Add("＆plusmn;", "\u00b1");
            dict.Add("＆sup2;", "\u00b2");
            dict.Add("＆sup3;", "\u00b3");
            dict.Add("＆acute;", "\u0027");
            dict.Add("＆micro;", "\u00b5");
            dict.Add("＆para;", "\u00b6");
            dict.Add("＆middot;", "\u00b7");
            dict.Add("＆cedil;", "\u00b8");
            dict.Add("＆sup1;", "\u00b9");
            dict.Add("＆ordm;", "\u00ba");
            dict.Add("＆raquo;", "\u00bb");
            dict.Add("＆frac14;", "\u00bc");
            dict.Add("＆frac12;", "\u00bd");
            dict.Add("＆frac34;", "\u00be");
            dict.Add("＆iquest;", "\u00bf");
            dict.Add("＆times;", "\u00d7");
            dict.Add("＆divide;", "\u00f7");
            dict.Add("＆Agrave;", "\u00c0");
            dict.Add("＆Aacute;", "\u00c1");
            dict.Add("＆Acirc;", "\u00c2");
            dict.Add("＆Atilde;", "\u00c3");
            dict.Add("＆Auml;", "\u00c4");
            dict.Add("＆Aring;", "\u00c5");
            dict.Add("＆AElig;", "\u00c6");
            dict.Add("＆Ccedil;", "\u00c7");
            dict.Add("＆Egrave;", "\u00c8");
            dict.Add("＆Eacute;", "\u00c9");
            dict.Add("＆Ecirc;", "\u00ca");
            dict.Add("＆Euml;", "\u00cb");
            dict.Add("＆Igrave;", "\u00cc");
            dict.Add("＆Iacute;", "\u00cd");
            dict.Add("＆Icirc;", "\u00ce");
            dict.Add("＆Iuml;", "\u00cf");
            dict.Add("＆ETH;", "\u00d0");
            dict.Add("＆Ntilde;", "\u00d1");
            dict.Add("＆Ograve;", "\u00d2");
            dict.Add("＆Oacute;", "\u00d3");
            dict.Add("＆Ocirc;", "\u00d4");
            dict.Add("＆Otilde;", "\u00d5");
            dict.Add("＆Ouml;", "\u00d6");
            dict.Add("＆Oslash;", "\u00d8");
            dict.Add("＆Ugrave;", "\u00d9");
            dict.Add("＆Uacute;", "\u00da");
            dict.Add("＆Ucirc;", "\u00db");
            dict.Add("＆Uuml;", "\u00dc");
            dict.Add("＆Yacute;", "\u00dd");
            dict.Add("＆THORN;", "\u00de");
            dict.Add("＆szlig;", "\u00df");
            dict.Add("＆agrave;", "\u00e0");
            dict.Add("＆aacute;", "\u00e1");
            dict.Add("＆acirc;", "\u00e2");
            dict.Add("＆atilde;", "\u00e3");
            dict.Add("＆auml;", "\u00e4");
            dict.Add("＆aring;", "\u00e5");
            dict.Add("＆aelig;", "\u00e6");
            dict.Add("＆ccedil;", "\u00e7");
            dict.Add("＆egrave;", "\u00e8");
            dict.Add("＆eacute;", "\u00e9");
            dict.Add("＆ecirc;", "\u00ea");
            dict.Add("＆euml;", "\u00eb");
            dict.Add("＆igrave;", "\u00ec");
            dict.Add("＆iacute;", "\u00ed");
            dict.Add("＆icirc;", "\u00ee");
            dict.Add("＆iuml;", "\u00ef");
            dict.Add("＆eth;", "\u00f0");
            dict.Add("＆ntilde;", "\u00f1");
            dict.Add("＆ograve;", "\u00f2");
            dict.Add("＆oacute;", "\u00f3");
            dict.Add("＆ocirc;", "\u00f4");
            dict.Add("＆otilde;", "\u00f5");
            dict.Add("＆ouml;", "\u00f6");
            dict.Add("＆oslash;", "\u00f8");
            dict.Add("＆ugrave;", "\u00f9");
            dict.Add("＆uacute;", "\u00fa");
            dict.Add("＆ucirc;", "\u00fb");
            dict.Add("＆uuml;", "\u00fc");
            dict.Add("＆yacute;", "\u00fd");
            dict.Add("＆thorn;", "\u00fe");
            dict.Add("＆yuml;", "\u00ff");
            dict.Add("＆#34;", "\u0022");
            dict.Add("＆#39;", "\u0027");
            dict.Add("＆#60;", "\u003c");
            dict.Add("＆#62;", "\u003e");
            dict.Add("＆#160;", "\u00a0");
            dict.Add("＆#161;", "\u00a1");
            dict.Add("＆#162;", "\u00a2");
            dict.Add("＆#163;", "\u00a3");
            dict.Add("＆#164;", "\u00a4");
            dict.Add("＆#165;", "\u00a5");
            dict.Add("＆#166;", "\u00a6");
            dict.Add("＆#167;", "\u00a7");
            dict.Add("＆#168;", "\u00a8");
            dict.Add("＆#169;", "\u00a9");
            dict.Add("＆#170;", "\u00aa");
            dict.Add("＆#171;", "\u00ab");
            dict.Add("＆#172;", "\u00ac");
            dict.Add("＆#173;", "");
            dict.Add("＆#174;", "\u00ae");
            dict.Add("＆#175;", "\u00af");
            dict.Add("＆#176;", "\u00b0");
            dict.Add("＆#177;", "\u00b1");
            dict.Add("＆#178;", "\u00b2");
            dict.Add("＆#179;", "\u00b3");
            dict.Add("＆#180;", "\u00b4");
            dict.Add("＆#181;", "\u00b5");
            dict.Add("＆#182;", "\u00b6");
            dict.Add("＆#183;", "\u00b7");
            dict.Add("＆#184;", "\u00b8");
            dict.Add("＆#185;", "\u00b9");
            dict.Add("＆#186;", "\u00ba");
            dict.Add("＆#187;", "\u00bb");
            dict.Add("＆#188;", "\u00bc");
            dict.Add("＆#189;", "\u00bd");
            dict.Add("＆#190;", "\u00be");
            dict.Add("＆#191;", "\u00bf");
            dict.Add("＆#215;", "\u00d7");
            dict.Add("＆#247;", "\u00f7");
            dict.Add("＆#192;", "\u00c0");
            dict.Add("＆#193;", "\u00c1");
            dict.Add("＆#194;", "\u00c2");
            dict.Add("＆#195;", "\u00c3");
            dict.Add("＆#196;", "\u00c4");
            dict.Add("＆#197;", "\u00c5");
            dict.Add("＆#198;", "\u00c6");
            dict.Add("＆#199;", "\u00c7");
            dict.Add("＆#200;", "\u00c8");
            dict.Add("＆#201;", "\u00c9");
            dict.Add("＆#202;", "\u00ca");
            dict.Add("＆#203;", "\u00cb");
            dict.Add("＆#204;", "\u00cc");
            dict.Add("＆#205;", "\u00cd");
            dict.Add("＆#206;", "\u00ce");
            dict.Add("＆#207;", "\u00cf");
            dict.Add("＆#208;", "\u00d0");
            dict.Add("＆#209;", "\u00d1");
            dict.Add("＆#210;", "\u00d2");
            dict.Add("＆#211;", "\u00d3");
            dict.Add("＆#212;", "\u00d4");
            dict.Add("＆#213;", "\u00d5");
            dict.Add("＆#214;", "\u00d6");
            dict.Add("＆#216;", "\u00d8");
            dict.Add("＆#217;", "\u00d9");
            dict.Add("＆#218;", "\u00da");
            dict.Add("＆#219;", "\u00db");
            dict.Add("＆#220;", "\u00dc");
            dict.Add("＆#221;", "\u00dd");
            dict.Add("＆#222;", "\u00de");
            dict.Add("＆#223;", "\u00df");
            dict.Add("＆#224;", "\u00e0");
            dict.Add("＆#225;", "\u00e1");
            dict.Add("＆#226;", "\u00e2");
            dict.Add("＆#227;", "\u00e3");
            dict.Add("＆#228;", "\u00e4");
            dict.Add("＆#229;", "\u00e5");
            dict.Add("＆#230;", "\u00e6");
            dict.Add("＆#231;", "\u00e7");
            dict.Add("＆#232;", "\u00e8");
            dict.Add("＆#233;", "\u00e9");
            dict.Add("＆#234;", "\u00ea");
            dict.Add("＆#235;", "\u00eb");
            dict.Add("＆#236;", "\u00ec");
            dict.Add("＆#237;", "\u00ed");
            dict.Add("＆#238;", "\u00ee");
            dict.Add("＆#239;", "\u00ef");
            dict.Add("＆#240;", "\u00f0");
            dict.Add("＆#241;", "\u00f1");
            dict.Add("＆#242;", "\u00f2");
            dict.Add("＆#243;", "\u00f3");
            dict.Add("＆#244;", "\u00f4");
            dict.Add("＆#245;", "\u00f5");
            dict.Add("＆#246;", "\u00f6");
            dict.Add("＆#248;", "\u00f8");
            dict.Add("＆#249;", "\u00f9");
            dict.Add("＆#250;", "\u00fa");
            dict.Add("＆#251;", "\u00fb");
            dict.Add("＆#252;", "\u00fc");
            dict.Add("＆#253;", "\u00fd");
            dict.Add("＆#254;", "\u00fe");
            dict.Add("＆#255;", "\u00ff");
            // le voci della & per ultime: il testo che liberano non si decodifica di nuovo
            dict.Add("&amp;", "\u0026");
            dict.Add("&#38;", "\u0026");
            // A fullwidth-ampersand entity decodes to a fullwidth ampersand, so the two styles
            // stay distinct in the output.
            dict.Add("＆amp;", "\uff06");
            dict.Add("＆#38;", "\uff06");
        }


        /// <summary>
        /// Decodes by plain string replacement, one key at a time over the whole text, with each
        /// pass working on the output of the previous one. The result therefore depends on the
        /// order dict.Keys yields. Example: "&amp;amp;lt;" contains no "&amp;lt;", so it passes the
        /// earlier keys untouched, and the &amp;amp; pass turns it into the literal text
        /// "&amp;lt;".
        /// </summary>
        public static string Replace(string input)
        {
            try
            {
                // Text with neither ampersand form skips the table, and its setup, entirely.
                if (input.IndexOf("＆") == -1 && input.IndexOf("&") == -1)
                {
                    return input;
                }
                // The table is filled on first use, so text without entities never pays for
                // building it.
                if (dict.Count == 0)
                {
                    Init();
                }
                foreach (string key in dict.Keys)
                {
                    input = input.Replace(key, dict[key]);
                }
                return input;
            }
            catch
            {
                // A null input makes IndexOf throw, so null comes back as null. An error partway
                // through the loop returns the text decoded up to that point.
                return input;
            }


        }
    }
}
