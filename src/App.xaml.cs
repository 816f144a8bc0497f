using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.IO;
using System.ServiceModel;
using MusicLyric.JukeboxOnTheAirWS;

namespace MusicLyric
{
    public partial class App : Application
    {
        private static bool isBackFromRicerca = false;
        private static bool isBack = false;
        private static string ipAddres = "192.168.1.100";
        private static string portNumber = "8001";
        private static string MP3ServerportNumber = "8000";
        public static MusicLyric.MODE ModeListening { get; set; }
        public static String Album { get; set; }
        public static String Artist { get; set; }
        public static String Title { get; set; }
        
        public static bool IsBackFromRicerca
        {
            get { return isBackFromRicerca; }
            set { isBackFromRicerca = value; }
        }

        public static bool IsBack
        {
            get { return isBack; }
            set { isBack = value; }
        }

        // indirizzo ip del server che contiene il testo delle canzoni
        public static string ServerIpAddress
        {
            get { return ipAddres; }
            set { ipAddres = value; }
        }

        // porta del server che contiene il testo delle canzoni
        public static string ServerPortNumber
        {
            get { return portNumber; }
            set { portNumber = value; }
        }

        // porta del server che contiene gli mp3
        public static string MP3ServerPortNumber
        {
            get { return MP3ServerportNumber; }
            set { MP3ServerportNumber = value; }
        }

        public static Song CurrentSong { get; set; }

        // settings
        public static bool UpdateLyrics { get; set; }
        public static bool GetSongsFromServer { get; set; }

        public static bool GetLyricFromWeb { get; set; }
        public static SongData RemoteSong { get; set; }
        public static bool IsSettingsChanged { get; set; }

        public static int SongIndex { get; set; }
        public static int AlbumIndex { get; set; }
        public static int GenreIndex { get; set; }
        public static int ArtistIndex { get; set; }

        public static bool GetLRCFromInternet { get; set; }
        public static bool GetLyricTranslation { get; set; }
        public static string Language { get; set; }

        // endpoint e binding del client del server PC, dalle impostazioni, come li imposta MainPage
        public static void ImpostaClient(JunkeboxOnTheAirServiceClient client)
        {
            client.Endpoint.Address = new EndpointAddress("http:\\\\" + ServerIpAddress + ":" + ServerPortNumber + "/JukeboxOnTheAirWS/Service1/");
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.MaxReceivedMessageSize = Int32.MaxValue; //valore massimo assegnabile
            client.Endpoint.Binding = binding;
        }

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public static PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            LoadSettings();

            // leggi last song da lista di riproduzione
            if (MediaPlayer.Queue.ActiveSong != null)
            {
                CurrentSong = MediaPlayer.Queue.ActiveSong;
                LoadLastSong();
                return;
            }

            CurrentSong = LoadLastSong();
            if (App.ModeListening == MODE.SHUFFLE)
            {
                if (MediaPlayer.State != MediaState.Playing)
                {
                    MediaPlayer.IsShuffled = true;
                    MediaLibrary library = new MediaLibrary();
                    MediaPlayer.Play(library.Songs);
                    CurrentSong = MediaPlayer.Queue.ActiveSong;
                    library.Dispose();
                }
            }
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            LoadSettings();

            // leggi last song da lista di riproduzione
            if (MediaPlayer.Queue.ActiveSong != null)
            {
                CurrentSong = MediaPlayer.Queue.ActiveSong;
                LoadLastSong();
                return;
            }

            CurrentSong = LoadLastSong();
            if (App.ModeListening == MODE.SHUFFLE)
            {
                if (MediaPlayer.State != MediaState.Playing)
                {
                    MediaPlayer.IsShuffled = true;
                    MediaLibrary library = new MediaLibrary();
                    MediaPlayer.Play(library.Songs);
                    CurrentSong = MediaPlayer.Queue.ActiveSong;
                    library.Dispose();
                }
            }
        }

        private void SalvaLastSongInStorage(string Artist, string Album, string Title)
        {
            // Crea un FileStream per accedere allo storage dei dati
            try
            {
                using (IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (StreamWriter outFile = new StreamWriter(appStorage.OpenFile("lastSong.txt", FileMode.Create, FileAccess.Write)))
                    {
                        outFile.WriteLine("Artist= " + Artist);
                        outFile.WriteLine("Album= " + Album);
                        outFile.WriteLine("Title= " + Title);
                        outFile.WriteLine("Mode= " + App.ModeListening.ToString());
                    }
                }
            }
            catch (Exception) { }
        }

        public static Song LoadLastSong()
        {
            try
            {
                String Album = "";
                String Artist = "";
                String Title = "";

                using (IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (StreamReader insFile = new StreamReader(appStorage.OpenFile("lastSong.txt", FileMode.Open, FileAccess.Read)))
                    {
                        while (!insFile.EndOfStream)
                        {
                            String sLine = insFile.ReadLine();

                            if (sLine.IndexOf("Artist= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                Artist = bGet;
                            }
                            else if (sLine.IndexOf("Album= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                Album = bGet;
                            }
                            else if (sLine.IndexOf("Title= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                Title = bGet;
                            }
                            else if (sLine.IndexOf("Mode= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                if (bGet == "BRANI")
                                    App.ModeListening = MODE.BRANI;
                                else if (bGet == "ALBUM")
                                    App.ModeListening = MODE.ALBUM;
                                else if (bGet == "GENERE")
                                    App.ModeListening = MODE.GENERE;
                                else if (bGet == "ARTISTI")
                                    App.ModeListening = MODE.ARTISTI;
                                else if (bGet == "SHUFFLE")
                                    App.ModeListening = MODE.SHUFFLE;
                            }
                        }
                    }

                    MediaLibrary library = new MediaLibrary();
                    var sList = (from x in library.Songs
                                where (x.Name.ToLower() == Title.ToLower() && x.Album.Name.ToLower() == Album.ToLower() && x.Artist.Name.ToLower() == Artist.ToLower())
                                select x).ToList();
                    library.Dispose();

                    if (sList.Count() > 0)
                        return sList.ElementAt(0);
                    else
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }

        private void LoadSettings()
        {
            try
            {
                // leggi da isolated storage le impostazioni di ricerca
                using (IsolatedStorageFile appStorage = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (StreamReader insFile = new StreamReader(appStorage.OpenFile("settings.txt", FileMode.Open, FileAccess.Read)))
                    {
                        while (!insFile.EndOfStream)
                        {
                            String sLine = insFile.ReadLine();

                            if (sLine.IndexOf("bGetLyricFromInternet= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.GetLyricFromWeb = bool.Parse(bGet);
                            }
                            else if (sLine.IndexOf("bGetLRCFromInternet= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.GetLRCFromInternet = bool.Parse(bGet);
                            }
                            else if (sLine.IndexOf("bGetLRCTranslation= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.GetLyricTranslation = bool.Parse(bGet);
                            }
                            else if (sLine.IndexOf("strTranslateLanguage= ") != -1)
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.Language = bGet;
                            }
                            else if (sLine.IndexOf("ipRemoto= ") != -1) // rigo con indirizzo ip del server
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.ServerIpAddress = bGet;
                            }
                            else if (sLine.IndexOf("portNumber= ") != -1) // rigo con numero porta
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.ServerPortNumber = bGet;
                            }
                            else if (sLine.IndexOf("MP3portServerNumber= ") != -1) // rigo con numero porta del server che contiene gli mp3
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.MP3ServerPortNumber = bGet;
                            }
                            else if (sLine.IndexOf("bUpdateLyrics= ") != -1) // rigo bUpdateLyrics
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.UpdateLyrics = bool.Parse(bGet);
                            }
                            else if (sLine.IndexOf("bGetSongsFromServer= ") != -1) // rigo bGetSongsFromServer
                            {
                                String bGet = sLine.Substring(sLine.IndexOf("= ") + 2);
                                App.GetSongsFromServer = bool.Parse(bGet);
                            }
                        }
                    }
                }
            }
            catch
            {
                App.UpdateLyrics = false;
                App.ServerPortNumber = "8001";
                App.MP3ServerPortNumber = "8000";
                App.ServerIpAddress = "127.0.0.1";
                App.GetLyricFromWeb = true;
                App.GetLRCFromInternet = true;
                App.Language = "it";
                App.GetLyricTranslation = false;
            }
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            if (App.CurrentSong != null)
                SalvaLastSongInStorage(App.CurrentSong.Artist.Name, App.CurrentSong.Album.Name, App.CurrentSong.Name);
            else
                SalvaLastSongInStorage("", "", "");
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            SalvaLastSongInStorage(Artist, Album, Title);
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        #region Inizializzazione applicazione Phone

        // Evitare avvii doppi se l'applicazione è già stata inizializzata
        private bool phoneApplicationInitialized = false;

        // Non aggiungere ulteriore codice a questo metodo
        // Il codice dovrebbe sempre essere inserito in "InitializePhoneApplication".
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Creare il frame ma non impostarlo ancora come RootVisual; in questo modo,
            // la schermata iniziale rimane attiva finché l'applicazione non è pronta per il rendering.
            RootFrame = new TransitionFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Gestire gli errori di navigazione
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Assicurarsi che non venga ripetuta questa inizializzazione
            phoneApplicationInitialized = true;
        }

        // Non aggiungere ulteriore codice a questo metodo
        // Il codice dovrebbe sempre essere inserito in "InitializePhoneApplication".
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Impostazione dell'oggetto RootVisual per consentire il rendering dell'applicazione
            if (RootVisual != RootFrame)
            {
                RootVisual = RootFrame;
            }
            // Rimuovere il gestore perché non è più necessario
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion
    }
}
