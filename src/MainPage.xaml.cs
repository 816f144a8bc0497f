/*
 * Runs the main page of a phone music player: a pivot whose lists (songs, albums, artists, genres)
 * are bound to virtualized data sources over the device media library, plus an optional remote
 * pivot item filled from a zip that a WCF client downloads. Picking a list row stores the choice
 * in static App properties (CurrentSong, the per-list index, ModeListening) and navigates to
 * LyricPage, AlbumArtista or RemotePlayer. OnNavigatedTo decides on each arrival whether to load
 * the lists, go straight to LyricPage, or restore the list selection through OnBackIsTrue. A jump
 * panel of letter canvases moves a list's selection to the first item of a group; the list's
 * SelectionChanged handler is detached while the index is set from code so that no navigation
 * fires. MediaPlayer state changes set the application bar buttons; that handler is attached on
 * load and detached on unload and before each jump to LyricPage.
 */
using System; 
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;
using MusicLyric.JukeboxOnTheAirWS;
using System.ServiceModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Resources;


namespace MusicLyric
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Delegates passed to Dispatcher.BeginInvoke so work such as loading the lists or
        /// restoring a selection runs after the current handler or navigation callback has
        /// returned.
        /// </summary>
        private delegate void LoadDataDelegate();
        private delegate void OnBackIsTrueDelegate();
        private delegate void AnimationDelegate();
        /// <summary>
        /// Carries the song collection read from the downloaded zip to LoadLibraryRemoteData.
        /// </summary>
        private delegate void LoadDataExtDelegate(ObservableCollection<INFO> songsData);
        /// <summary>
        /// Carries the tapped jump-panel Canvas to JumpTo.
        /// </summary>
        private delegate void JumpToDelegate(object obj);

        /// <summary>
        /// Query-string key; when OnNavigatedTo finds it, its value is a song name matched
        /// case-insensitively against the media library.
        /// </summary>
        private const string _playSongKey = "playSongMusicLyric";
        /// <summary>
        /// Set when OnNavigatedTo handles the play-song key; the same call reads it later to open
        /// LyricPage in FromStartPage mode and then clears it.
        /// </summary>
        private bool _fromHistoryItem;
        /// <summary>
        /// The list that AnimateListOnExit last slid out; PhoneApplicationPage_Loaded slides it
        /// back in when the page loads again.
        /// </summary>
        private FrameworkElement last;

        #region REMOTE PLAYBACK

        /// <summary>
        /// Proxy for the remote song service; SetClientConnectionParams replaces its endpoint and
        /// binding, and LoadLibraryRemote subscribes its completion event once.
        /// </summary>
        JunkeboxOnTheAirServiceClient client = new JunkeboxOnTheAirServiceClient();
        /// <summary>
        /// Path appended after server address and port; a leading '/' or '\' means no extra
        /// separator is added.
        /// </summary>
        string webServiceUrl = "/JukeboxOnTheAirWS/Service1/";
        /// <summary>
        /// The remote list and its notice text and progress bar are built in code;
        /// LoadLibraryRemote puts them into a new Grid inside a new pivot item the first time it
        /// runs, which it detects by the list having no Parent.
        /// </summary>
        ListBox listBoxElencoRemote = new ListBox();
        TextBlock tbxAvvisoRemote = new TextBlock();
        ProgressBar pbAvvisoRemote = new ProgressBar();
        /// <summary>
        /// Header of the remote pivot item; Button_Click and JumpTo compare the lower-cased
        /// selected header with this string lower-cased.
        /// </summary>
        string RemoteHeader = "Remote";
        #endregion


        /// <summary>
        /// Theme brushes read once at construction; Button_Click paints jump canvases with the
        /// accent brush and foreground text when their group has items, and with black and the
        /// inverse inactive color when it does not.
        /// </summary>
        public System.Windows.Media.SolidColorBrush phoneForegroundBrush = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.Resources["PhoneForegroundBrush"];
        public System.Windows.Media.SolidColorBrush phoneBackgroundBrush = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.Resources["PhoneBackgroundBrush"];
        public System.Windows.Media.SolidColorBrush phoneAccentColor = new System.Windows.Media.SolidColorBrush((Color)System.Windows.Application.Current.Resources["PhoneAccentColor"]);
        public System.Windows.Media.SolidColorBrush phoneDisabledColor = new System.Windows.Media.SolidColorBrush(Colors.Black);
        public System.Windows.Media.SolidColorBrush phoneTextDisabledColor = new System.Windows.Media.SolidColorBrush((Color)System.Windows.Application.Current.Resources["PhoneInverseInactiveColor"]);
        /// <summary>
        /// Opacity given to jump canvases whose group is empty, against 1 for usable ones.
        /// </summary>
        public double buttonOpacity = 0.7;
        /// <summary>
        /// Queried in PhoneApplicationPage_Loaded to cut playback at half a song in trial mode.
        /// </summary>
        ApplicationLicense applicationLicense = new ApplicationLicense();

        /// <summary>
        /// Durations in seconds: the list slide (0.35) and fade (0.45) used by AnimateListOnExit
        /// and AnimateOnEnter.
        /// </summary>
        double ListAnimationDuration = 0.35;
        double ListOpacityAnimationDuration = 0.45;
        /// <summary>
        /// Durations in seconds for the jump panel: the flip in Animate (0.65), the flip in
        /// AnimateOnExit (0.65) and the fade built in AnimateOnExit (0.75).
        /// </summary>
        double AnimationDuration = 0.65;
        double AnimationDurationOnExit = 0.65;
        double OpacityAnimationDuration = 0.75;


        #region LOAD

        /// <summary>
        /// Wires the page at construction: subscribes to the static MediaPlayer state event and
        /// Loaded, points the service client at the configured server, adds the settings and about
        /// menu items, and turns off both idle detections so the app keeps running under the lock
        /// screen and the screen does not lock by itself. Any exception skips the remaining steps
        /// and is ignored, so the page is still created.
        /// </summary>
        public MainPage()
        {
            // Runs before everything else so the XAML-named elements used across the page, such as
            // pivot, the lists and panelRicerca, exist.
            InitializeComponent();
           

            try
            {               
            
                Microsoft.Advertising.Mobile.UI.AdControl.TestMode = false;
    
                // This subscription is static; PhoneApplicationPage_Loaded removes and re-adds it,
                // so it stays attached once at most after that.
                MediaPlayer.MediaStateChanged += new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                this.Loaded += new RoutedEventHandler(MainPage_Loaded);
    
                //settaggio endpoint per il servizio su remoto
                SetClientConnectionParams();
                //impostazione degli eventi per la creazione del menù
                ApplicationBarMenuItem itemSettings = new ApplicationBarMenuItem("设置      ");
                // The menu item labels carry trailing spaces as part of their text.
                itemSettings.Click += new EventHandler(itemSettings_Click);
                this.ApplicationBar.MenuItems.Add(itemSettings);
    
                ApplicationBarMenuItem itemAbout = new ApplicationBarMenuItem("关于   ");
                itemAbout.Click += new EventHandler(aboutSettings_Click);
                
                
                this.ApplicationBar.MenuItems.Add(itemAbout);
                // With application idle detection disabled the app keeps running when the screen
                // locks; the platform does not allow turning it back on for the rest of the app's
                // run.
                PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Disabled;
                // Disabling user idle detection keeps the screen from locking by itself while this
                // app is in front.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Opens the About page; a navigation failure is caught and ignored.
        /// </summary>
        private void aboutSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
            }
            catch
            {
            }
           
        }

        /// <summary>
        /// Builds the service address from App.ServerIpAddress, App.ServerPortNumber and
        /// webServiceUrl and installs it, with a new binding, on the shared client. With host H and
        /// port 80 the current path gives http:\\H:80/JukeboxOnTheAirWS/Service1/ since the path
        /// already starts with '/'. Must run before GetZipFileAsync; any error leaves the client as
        /// it was.
        /// </summary>
        private void SetClientConnectionParams()
        {
            try
            {
                string uri = "";
                // The empty check comes first so that indexing the first character cannot fail on
                // an empty path; a path without a leading slash gets one inserted.
                if (webServiceUrl != "" && (webServiceUrl.ToCharArray()[0] == '/' || webServiceUrl.ToCharArray()[0] == '\\'))
                    uri = "http:\\\\" + App.ServerIpAddress + ":" + App.ServerPortNumber + webServiceUrl;
                else
                    uri = "http:\\\\" + App.ServerIpAddress + ":" + App.ServerPortNumber + "/" + webServiceUrl;

                //imposto endpoint del servizio di connessione
                
                EndpointAddress endpoint = new EndpointAddress(uri);
                // Replaces the address on the existing client instead of creating a new one, so
                // event handlers added to this client stay attached.
                client.Endpoint.Address = endpoint;

                // TransportCredentialOnly sends credentials over plain HTTP without message
                // security.
                BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
                // Raised from the default 65536-byte limit so the zipped song list is not rejected
                // for size.
                binding.MaxReceivedMessageSize = Int32.MaxValue; //valore massimo assegnabile
                client.Endpoint.Binding = binding;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Opens the Settings page; unlike the about item, a navigation error here is not caught.
        /// </summary>
        private void itemSettings_Click(object sender, EventArgs e)
        {
           
            this.NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
        }

        //funzione da applicare per lo stato dei pulsanti nella barra dell'applicazione
        private void MediaPlayer_MediaStateChanged(object sender, EventArgs e)
        {
            // Keeps the application bar in step with the player: in Playing, Paused and Stopped
            // buttons 0 and 2 are enabled and button 1 shows pause while playing and play
            // otherwise. Other states leave the bar unchanged. Also called with null arguments
            // from PhoneApplicationPage_Loaded to set the bar at once; errors, such as fewer than
            // three buttons, are ignored.
            try
            {
                switch (MediaPlayer.State)
                {
                    // While playing, button 1 shows the pause icon so tapping it, through
                    // Play_Click, pauses.
                    case MediaState.Playing:
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[0])).IsEnabled = true;
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[1])).IconUri = new Uri("icons/pause.png", UriKind.Relative);
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[1])).IsEnabled = true;
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[2])).IsEnabled = true;
                        break;
    
                    // Paused and Stopped both show play so Play_Click resumes or opens the player.
                    case MediaState.Paused:
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[0])).IsEnabled = true;
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[1])).IconUri = new Uri("icons/play.png", UriKind.Relative);
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[1])).IsEnabled = true;
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[2])).IsEnabled = true;
                        break;
    
                    case MediaState.Stopped:
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[0])).IsEnabled = true;
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[1])).IconUri = new Uri("icons/play.png", UriKind.Relative);
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[1])).IsEnabled = true;
                        ((ApplicationBarIconButton)(this.ApplicationBar.Buttons[2])).IsEnabled = true;
                        break;
    
                    // Other states leave the buttons as they were.
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                
            }

        }

        /// <summary>
        /// Empty; it is subscribed in the constructor, so a load runs nothing here.
        /// </summary>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// After returning from the player, puts the selected pivot's list back on the index stored
        /// in App (SongIndex, AlbumIndex, ArtistIndex or GenreIndex). With no pivot selection it
        /// selects the first item; with no active song it stops. For the matching header it
        /// detaches the list's SelectionChanged handler, selects 0, then selects the stored index
        /// plus an offset if it fits, and reattaches the handler. Example for songs with SongIndex
        /// 5 and 20 items: 7 &lt; 19 so row 7 is selected; with SongIndex 18, 20 &lt; 19 fails and
        /// row 18 is selected. A failure is retried once after blocking the UI thread for one
        /// second.
        /// </summary>
        private void OnBackIsTrue()
        {
            try
            {
                // Cleared first so the flag is already false even when the method returns early.
                App.IsBack = false;

                //se app.isBack = true -> impostare l'indice dell'indexing del pivot
                PivotItem selItem = (PivotItem)pivot.SelectedItem;
                // Defaults the pivot to its first item so a missing selection still leads to one
                // of the header branches.
                if (selItem == null)
                {
                    pivot.SelectedIndex = 0;
                    selItem = (PivotItem)pivot.Items[0];
                }

              
                //se la canzone è null, impedisco lo spostamento dell'indice di selezione
                if (MediaPlayer.Queue.ActiveSong == null)
                    return;


                // -1 stays only if no header matches; the header strings must match exactly,
                // trailing spaces included.
                int indice = -1;
                // The songs list, whose index is stored in App.SongIndex by
                // listBoxElenco_SelectionChanged.
                if (selItem != null && selItem.Header.ToString().ToLower() == "歌曲   ")
                {
                    try{
                    indice = App.SongIndex;
                    // The handler is detached so setting SelectedIndex does not run
                    // listBoxElenco_SelectionChanged and navigate to LyricPage again.
                    listBoxElenco.SelectionChanged -= new SelectionChangedEventHandler(listBoxElenco_SelectionChanged);
                    // Selecting 0 and updating layout first resets the list before the target
                    // index is set.
                    listBoxElenco.SelectedIndex = 0;
                    listBoxElenco.UpdateLayout();

                    //controllo per non uscire dall'intervallo degli indici
                    if (indice + 2 < listBoxElenco.Items.Count - 1)
                        listBoxElenco.SelectedIndex = indice + 2;
                    else
                        listBoxElenco.SelectedIndex = indice;

                    // Reattached only after the selection is set, and removed again before each
                    // later change, so it is attached once at a time.
                    listBoxElenco.SelectionChanged += new SelectionChangedEventHandler(listBoxElenco_SelectionChanged);
                    listBoxElenco.UpdateLayout();
                    }
                   catch(Exception ex)
                   {
                       // Blocks the UI thread one second, then repeats the same steps once; a
                       // second failure is caught by the outer handler.
                       Thread.Sleep(1000);
                       indice = App.SongIndex;
                       listBoxElenco.SelectionChanged -= new SelectionChangedEventHandler(listBoxElenco_SelectionChanged);
                       listBoxElenco.SelectedIndex = 0;
                       listBoxElenco.UpdateLayout();

                       //controllo per non uscire dall'intervallo degli indici
                       if (indice + 2 < listBoxElenco.Items.Count - 1)
                           listBoxElenco.SelectedIndex = indice + 2;
                       else
                           listBoxElenco.SelectedIndex = indice;

                       listBoxElenco.SelectionChanged += new SelectionChangedEventHandler(listBoxElenco_SelectionChanged);
                       listBoxElenco.UpdateLayout();
                   }
                }
                else if (selItem != null && selItem.Header.ToString().ToLower() == "专辑    ")
                {
                    try{
                    // Albums are selected one past the stored index, though the bound check uses
                    // plus two; AlbumIndex 5 with 20 items selects row 6.
                    indice = App.AlbumIndex;
                    listBoxAlbum.SelectionChanged -= new SelectionChangedEventHandler(listBoxAlbum_SelectionChanged);
                    listBoxAlbum.SelectedIndex = 0;
                    listBoxAlbum.UpdateLayout();

                    //controllo per non uscire dall'intervallo degli indici
                    if (indice + 2 < listBoxAlbum.Items.Count - 1)
                        listBoxAlbum.SelectedIndex = indice + 1;
                    else
                        listBoxAlbum.SelectedIndex = indice;
                    listBoxAlbum.SelectionChanged += new SelectionChangedEventHandler(listBoxAlbum_SelectionChanged);
                    listBoxAlbum.UpdateLayout();
                       
                    }
                   catch(Exception ex)
                   {
                       // Same one-second wait and single retry as the songs branch.
                       Thread.Sleep(1000);
                       indice = App.AlbumIndex;
                       listBoxAlbum.SelectionChanged -= new SelectionChangedEventHandler(listBoxAlbum_SelectionChanged);
                       listBoxAlbum.SelectedIndex = 0;
                       listBoxAlbum.UpdateLayout();

                       //controllo per non uscire dall'intervallo degli indici
                       if (indice + 2 < listBoxAlbum.Items.Count - 1)
                           listBoxAlbum.SelectedIndex = indice + 1;
                       else
                           listBoxAlbum.SelectedIndex = indice;
                       listBoxAlbum.SelectionChanged += new SelectionChangedEventHandler(listBoxAlbum_SelectionChanged);
                       listBoxAlbum.UpdateLayout();
                   }
                     
                }
                else if (selItem != null && selItem.Header.ToString().ToLower() == "艺术家    ")
                {
                try{
                    // Artists use the plus-two offset; ArtistIndex is stored by
                    // listBoxArtisti_SelectionChanged.
                    indice = App.ArtistIndex;
                    listBoxArtisti.SelectionChanged -= new SelectionChangedEventHandler(listBoxArtisti_SelectionChanged);
                    listBoxArtisti.SelectedIndex = 0;
                    listBoxArtisti.UpdateLayout();

                    //controllo per non uscire dall'intervallo degli indici
                    if (indice + 2 < listBoxArtisti.Items.Count - 1)
                        listBoxArtisti.SelectedIndex = indice + 2;
                    else
                        listBoxArtisti.SelectedIndex = indice;
                    listBoxArtisti.SelectionChanged += new SelectionChangedEventHandler(listBoxArtisti_SelectionChanged);
                    listBoxArtisti.UpdateLayout();
                    }
                   catch(Exception ex)
                   {
                       // Same one-second wait and single retry.
                       Thread.Sleep(1000);
                       indice = App.ArtistIndex;
                       listBoxArtisti.SelectionChanged -= new SelectionChangedEventHandler(listBoxArtisti_SelectionChanged);
                       listBoxArtisti.SelectedIndex = 0;
                       listBoxArtisti.UpdateLayout();

                       //controllo per non uscire dall'intervallo degli indici
                       if (indice + 2 < listBoxArtisti.Items.Count - 1)
                           listBoxArtisti.SelectedIndex = indice + 2;
                       else
                           listBoxArtisti.SelectedIndex = indice;
                       listBoxArtisti.SelectionChanged += new SelectionChangedEventHandler(listBoxArtisti_SelectionChanged);
                       listBoxArtisti.UpdateLayout();
                   }
                }
                else if (selItem != null && selItem.Header.ToString().ToLower() == "流派    ")
                {
                    try{
                    // Genres use the plus-two offset; GenreIndex is stored by
                    // listBoxGeneri_SelectionChanged.
                    indice = App.GenreIndex;
                    listBoxGeneri.SelectionChanged -= new SelectionChangedEventHandler(listBoxGeneri_SelectionChanged);
                    listBoxGeneri.SelectedIndex = 0;
                    listBoxGeneri.UpdateLayout();

                    //controllo per non uscire dall'intervallo degli indici
                    if (indice + 2 < listBoxGeneri.Items.Count - 1)
                        listBoxGeneri.SelectedIndex = indice + 2;
                    else
                        listBoxGeneri.SelectedIndex = indice;

                    listBoxGeneri.SelectionChanged += new SelectionChangedEventHandler(listBoxGeneri_SelectionChanged);
                    listBoxGeneri.UpdateLayout();
                      
                    }
                   catch (Exception ex)
                   {
                       // Same one-second wait and single retry.
                       Thread.Sleep(1000);
                       indice = App.GenreIndex;
                       listBoxGeneri.SelectionChanged -= new SelectionChangedEventHandler(listBoxGeneri_SelectionChanged);
                       listBoxGeneri.SelectedIndex = 0;
                       listBoxGeneri.UpdateLayout();

                       //controllo per non uscire dall'intervallo degli indici
                       if (indice + 2 < listBoxGeneri.Items.Count - 1)
                           listBoxGeneri.SelectedIndex = indice + 2;
                       else
                           listBoxGeneri.SelectedIndex = indice;

                       listBoxGeneri.SelectionChanged += new SelectionChangedEventHandler(listBoxGeneri_SelectionChanged);
                       listBoxGeneri.UpdateLayout();
                   }
                    
                }
            }
            catch (Exception e )
            {
            }

        }
       
        //ricreo la pagina dalla pagina Lettore per impostare l'indice corretto del pivot
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Decides what this arrival does. With the play-song key it looks up that song and
            // marks the page to open LyricPage. Otherwise it loads local lists the first time and
            // the remote list when enabled and empty. Then, unless coming back from the player, it
            // opens LyricPage for any active or current song of nonzero length; when App.IsBack is
            // set it queues OnBackIsTrue instead. Errors anywhere are ignored.
            try
            {
                //controllo se avvio da history storage o letore
                if (this.NavigationContext.QueryString.ContainsKey(_playSongKey))
                {
                    // The library is disposed at the end of this block, after the query has been
                    // run by Count and ElementAt.
                    using (MediaLibrary mediaLibrary = new MediaLibrary())
                    {
                        try
                        {
                            // Read before the query string is cleared.
                            string songToPlay = this.NavigationContext.QueryString[_playSongKey];
                            // Cleared so ContainsKey no longer finds the key if OnNavigatedTo runs
                            // again with this context.
                            this.NavigationContext.QueryString.Clear();
                            // Case-insensitive match on song name only; with several matches the
                            // first one is used, and with none App.CurrentSong becomes null.
                            var songs = from song in mediaLibrary.Songs
                                        where song.Name.ToLower() == songToPlay.ToLower()
                                        select song;
                            // Count enumerates the whole library and ElementAt runs the query
                            // again.
                            if (songs.Count() > 0)
                                App.CurrentSong = songs.ElementAt(0);
                            else
                                App.CurrentSong = null;

                            // Queued through the Dispatcher, so the lists are bound after
                            // OnNavigatedTo returns.
                            LoadDataDelegate del = new LoadDataDelegate(LoadLibrary);
                            Dispatcher.BeginInvoke(del, null);
                            // Set in this same call so the history check further down sees it and
                            // navigates to LyricPage.
                            _fromHistoryItem = true;
                        }
                        catch { }
                    }
                }
                else
                {

                    // The flag is only reset here; no reload is done for changed settings.
                    if (App.IsSettingsChanged)
                    {                       
                        App.IsSettingsChanged = false;
                    }

                    //eseguo solo se le liste sono vuote ossia al primo caricamento
                    if (this.listBoxElenco.Items.Count == 0)
                    {
                        // Only on the first load, when the song list has no items yet; LoadLibrary
                        // itself skips any list that already has items.
                        LoadDataDelegate del = new LoadDataDelegate(LoadLibrary);
                        Dispatcher.BeginInvoke(del, null);
                    }

                    //Remote list of songs
                    if (App.GetSongsFromServer && listBoxElencoRemote != null && listBoxElencoRemote.Items != null && listBoxElencoRemote.Items.Count == 0)
                    {
                        // Loaded only when App.GetSongsFromServer is set and the remote list is
                        // still empty, so later returns do not download again.
                        LoadDataDelegate listaElencoRemote = new LoadDataDelegate(LoadLibraryRemote);
                        Dispatcher.BeginInvoke(listaElencoRemote, null);
                    } 
                }

                //se provengo dall history item apro la pagina lettore senza riavviare il brano sulla metro
                if (_fromHistoryItem)
                {
                    // Reset before navigating so the next arrival takes the normal path.
                    _fromHistoryItem = false;

                    //aggiungo a media state changed la rimozione dell'handler per la pagina corrente
                    MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                    //vado a pagina lettore
                    this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=FromStartPage&startPlaying=true", UriKind.Relative));
                }

                else
                {
                    //se non sono arrivato a questa pagina dal lettore caricato allora voglio riavviare l'ultimo brano altrimenti la pagina
                    //della musica remota.
                    if (!App.IsBack)
                    {
                        // The player's active song, when present, replaces App.CurrentSong; a song
                        // whose Duration is zero is treated as invalid and the page stays.
                        // Shuffled playback opens LyricPage in shuffle mode with
                        // startPlaying=true; otherwise the mode is App.ModeListening lower-cased
                        // and trimmed, e.g. MODE.ALBUM gives mode=album, with startPlaying=false.
                        if (MediaPlayer.Queue.ActiveSong != null)
                            App.CurrentSong = MediaPlayer.Queue.ActiveSong;

                        //se la currentSong è valida rimanda alla pagina Lettore
                        if (App.CurrentSong != null && (App.CurrentSong.Duration.TotalMinutes != 0 || App.CurrentSong.Duration.TotalSeconds != 0))
                        {
                            //se la musica è in modo Shuffle
                            if (MediaPlayer.IsShuffled)
                            {
                                //aggiungo a media state changed la rimozione dell'handler per la pagina corrente
                                MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                                //vado a pagina lettore
                                this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=shuffle&startPlaying=true", UriKind.Relative));
                            }
                            else
                            {
                                //aggiungo a media state changed la rimozione dell'handler per la pagina corrente
                                MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                                //vado a pagina lettore
                                this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=" + (App.ModeListening).ToString().ToLower().Trim() + "&startPlaying=false", UriKind.Relative));
                            }
                        }
                    }
                    else
                    {
                        // Same active-song refresh as above, but the page stays and the list
                        // selection is restored after this method returns.
                        if (MediaPlayer.Queue.ActiveSong != null)
                            App.CurrentSong = MediaPlayer.Queue.ActiveSong;

                        //riporto le liste sul brano da cui si è partiti
                        Dispatcher.BeginInvoke(new OnBackIsTrueDelegate(OnBackIsTrue));
                        // Also cleared here; OnBackIsTrue clears it again when it runs.
                        App.IsBack = false;
                    }
                }

            }
            catch (Exception ex)
            {
                
            }

 
        }

        /// <summary>
        /// The first call builds the remote pivot item and subscribes the download completion
        /// event; every call shows the loading notice and starts an asynchronous download. Because
        /// the subscription sits inside the first-time branch, repeated calls do not add duplicate
        /// handlers.
        /// </summary>
        private void LoadLibraryRemote()
        {
            try
            {
                //al primo caricamento aggiungo al pivot la lista dei brani del server
                if (listBoxElencoRemote.Parent == null)
                {
                    // Reuses the page resource BranoTemplate for the remote rows.
                    listBoxElencoRemote.ItemTemplate = (DataTemplate)this.Resources["BranoTemplate"];
                    listBoxElencoRemote.SelectionChanged += new SelectionChangedEventHandler(listBoxElencoRemote_SelectionChanged);
                    pbAvvisoRemote.VerticalAlignment = VerticalAlignment.Top;
                    // Children of a Grid are stacked in order, so the notice text and progress bar
                    // are drawn over the list.
                    Grid contenuto = new Grid();
                    contenuto.Children.Add(listBoxElencoRemote);
                    contenuto.Children.Add(tbxAvvisoRemote);
                    contenuto.Children.Add(pbAvvisoRemote);
                    // Added after the XAML pivot items, so it is the last pivot item.
                    pivot.Items.Add(new PivotItem { Header = RemoteHeader, Content = contenuto });
                    client.GetZipFileCompleted += new EventHandler<GetZipFileCompletedEventArgs>(client_GetZipFileCompleted);
                }
                // Shown until LoadLibraryRemoteData hides it or the completion handler replaces it
                // with an error message.
                tbxAvvisoRemote.Text = "正在加载...   ";
                tbxAvvisoRemote.Visibility = Visibility.Visible;
                pbAvvisoRemote.IsIndeterminate = true;
                pbAvvisoRemote.Visibility = Visibility.Visible;
                // The result arrives in client_GetZipFileCompleted.
                client.GetZipFileAsync();
            }
            catch (Exception e)
            {
                
            }
        }

        //lo zip contiene una voce, ListaBrani.xml, con l'elenco dei brani serializzato
        private void client_GetZipFileCompleted(object sender, GetZipFileCompletedEventArgs e)
        {
            // Reads the downloaded zip bytes, takes the ListaBrani.xml entry and deserializes it
            // into a collection of INFO. Reading e.Result throws when the call failed, so a server
            // error, a missing entry or bad XML all land in the catch, which shows the
            // server-unavailable notice with the exception message and stops the progress bar.
            try
            {
                // Wrapping the bytes as a StreamResourceInfo with no content type lets
                // Application.GetResourceStream open an entry inside the zip by relative name.
                StreamResourceInfo zip = new StreamResourceInfo(new MemoryStream(e.Result), null);
                StreamResourceInfo lista = Application.GetResourceStream(zip, new Uri("ListaBrani.xml", UriKind.Relative));
                // The serializer type must match the collection type written into the zip.
                ObservableCollection<INFO> songsData = (ObservableCollection<INFO>)new DataContractSerializer(typeof(ObservableCollection<INFO>)).ReadObject(lista.Stream);
                // Binding is queued through the Dispatcher so the list is filled on the UI thread.
                Dispatcher.BeginInvoke(new LoadDataExtDelegate(LoadLibraryRemoteData), songsData);
            }
            catch (Exception ex)
            {
                tbxAvvisoRemote.Text = "服务器不可用！               " + ex.Message;
                pbAvvisoRemote.IsIndeterminate = false;
                pbAvvisoRemote.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Binds the downloaded songs to the remote list through VirtualizedDataSourceRemote, whose
        /// static songs and groups are read by Play_Click and the jump panel, and hides the loading
        /// notice and progress bar.
        /// </summary>
        private void LoadLibraryRemoteData(ObservableCollection<INFO> songsData)
        {
            listBoxElencoRemote.ItemsSource = new VirtualizedDataSourceRemote(songsData);
            tbxAvvisoRemote.Visibility = Visibility.Collapsed;
            pbAvvisoRemote.IsIndeterminate = false;
            pbAvvisoRemote.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Binds each local list to a new virtualized source only while that list has no items, so
        /// calling it again leaves existing bindings alone. Any error stops the remaining
        /// assignments and is ignored.
        /// </summary>
        private void LoadLibrary()
        {
            try
            {
                //musica in locale 

                if (listBoxElenco.Items.Count == 0)
                    listBoxElenco.ItemsSource = new VirtualizedDataSource();


                if (listBoxArtisti.Items.Count == 0)
                    listBoxArtisti.ItemsSource = new VirtualizedDataSourceArtisti();


                if (listBoxGeneri.Items.Count == 0)
                    listBoxGeneri.ItemsSource = new VirtualizedDataSourceGeneri();


                if (listBoxAlbum.Items.Count == 0)
                    listBoxAlbum.ItemsSource = new VirtualizedDataSourceAlbum();
            }
            catch (Exception e)
            {
                
            }

        }
        #endregion

        #region BUTTON EVENT HANDLER
        /// <summary>
        /// Moves to the previous song in the player's current queue.
        /// </summary>
        private void Rewind_Click(object sender, EventArgs e)
        {            
            MediaPlayer.MovePrevious();          
        }

        /// <summary>
        /// Pauses while playing. Otherwise, if a remote song is recorded it opens RemotePlayer at
        /// that song's position in VirtualizedDataSourceRemote.songs (-1 when absent); for local
        /// music it uses the active song, or the first library song when none is set, and opens
        /// LyricPage with startPlaying=true. An empty library makes the indexer throw, which is
        /// caught, so nothing opens.
        /// </summary>
        private void Play_Click(object sender, EventArgs e)
        {
            using (MediaLibrary mediaLibrary = new MediaLibrary())
            {
                try
                {
                    if (MediaPlayer.State == MediaState.Playing)
                    {
                        MediaPlayer.Pause();
                    }
                    else
                    {
                        if (App.RemoteSong != null)
                        {
                            // App.RemoteSong is cleared by the songs and albums list handlers, so
                            // a local pick there sends the next Play tap to LyricPage.
                            NavigationService.Navigate(new Uri("/RemotePlayer.xaml?indice=" + VirtualizedDataSourceRemote.songs.IndexOf(App.RemoteSong), UriKind.Relative));
                        }
                        else 
                        {
                            //prima di andare alla pagina lettore verifico che la currentsong non sia null, nel caso lo fosse assegno le proprietà della prima canzone della libreria
                            if (MediaPlayer.Queue.ActiveSong != null)
                                App.CurrentSong = MediaPlayer.Queue.ActiveSong;

                            // Only used when neither the queue nor App has a song.
                            if (App.CurrentSong == null)
                                App.CurrentSong = mediaLibrary.Songs[0];
                            

                            // Unlike OnNavigatedTo the mode name is not lower-cased here, so
                            // MODE.BRANI gives mode=BRANI.
                            NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=" + App.ModeListening.ToString() + "&startPlaying=true", UriKind.Relative));
                        }
                    }
                }
                catch
                {
                }
            }
             
        }

        /// <summary>
        /// Moves to the next song in the player's current queue.
        /// </summary>
        private void Forward_Click(object sender, EventArgs e)
        {
            MediaPlayer.MoveNext();           
        }

        /// <summary>
        /// Turns on shuffle before starting playback of the whole library, so the queue order is
        /// shuffled, then records the queue's active song and SHUFFLE mode and opens LyricPage in
        /// shuffle mode.
        /// </summary>
        private void Shuffle_Click(object sender, EventArgs e)
        {
            using (MediaLibrary mediaLibrary = new MediaLibrary())
            {
                try
                {
                    MediaPlayer.IsShuffled = true;
                    MediaPlayer.Play(mediaLibrary.Songs);
                    App.CurrentSong = MediaPlayer.Queue.ActiveSong;
                    App.ModeListening = MODE.SHUFFLE;


                    //andando alla pagina lettore imposto lo stato dell'applicazione in modalità shuffle
                    this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=shuffle&startPlaying=true", UriKind.Relative));


                }
                catch
                {
                }
            }
            
        }
        #endregion


        /// <summary>
        /// Slides a list off to the right (X 0 to 480 over 0.35 s) while fading it from 1 to 0 over
        /// 0.45 s. Storyboards hold their final values by default, so the list stays hidden until
        /// AnimateOnEnter plays the reverse; storing the element in last is what lets
        /// PhoneApplicationPage_Loaded do that.
        /// </summary>
        private void AnimateListOnExit(FrameworkElement element)
        {
            last = element;

            // A PlaneProjection is added only when missing, so later calls reuse the same one; the
            // opacity set here is replaced once the fade starts at 1.
            PlaneProjection planeProjection = element.Projection as PlaneProjection;
            if (planeProjection == null)
            {
                element.Opacity = 0.0;

                planeProjection = new PlaneProjection();
                planeProjection.GlobalOffsetY = 0;
                element.Projection = planeProjection;
            }

            Storyboard storyboard = new Storyboard();           
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            doubleAnimation.Duration = TimeSpan.FromSeconds(ListAnimationDuration);
            doubleAnimation.From = 0;
            doubleAnimation.To = 480;
            Storyboard.SetTarget(doubleAnimation, planeProjection);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(PlaneProjection.GlobalOffsetXProperty));


            DoubleAnimation opacityAnimation = new DoubleAnimation();
            opacityAnimation.Duration = TimeSpan.FromSeconds(ListOpacityAnimationDuration);
            opacityAnimation.From = 1.0;
            opacityAnimation.To = 0;
            Storyboard.SetTarget(opacityAnimation, element);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(FrameworkElement.OpacityProperty));


            storyboard.Children.Add(opacityAnimation);
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin();
        }

        /// <summary>
        /// Reverse of AnimateListOnExit: slides the element from X 480 back to 0 over 0.35 s and
        /// fades it from 0 to 1 over 0.45 s, undoing the held exit values.
        /// </summary>
        private void AnimateOnEnter(FrameworkElement element)
        {
            PlaneProjection planeProjection = element.Projection as PlaneProjection;
            if (planeProjection == null)
            {
                element.Opacity = 0.0;

                planeProjection = new PlaneProjection();
                planeProjection.GlobalOffsetY = 0;
                element.Projection = planeProjection;
            }

            Storyboard storyboard = new Storyboard();
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            doubleAnimation.Duration = TimeSpan.FromSeconds(ListAnimationDuration);
            doubleAnimation.From = 480;
            doubleAnimation.To = 0;
            Storyboard.SetTarget(doubleAnimation, planeProjection);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(PlaneProjection.GlobalOffsetXProperty));


            DoubleAnimation opacityAnimation = new DoubleAnimation();
            opacityAnimation.Duration = TimeSpan.FromSeconds(ListOpacityAnimationDuration);
            opacityAnimation.From = 0.0;
            opacityAnimation.To = 1.0;
            Storyboard.SetTarget(opacityAnimation, element);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(FrameworkElement.OpacityProperty));


           
            storyboard.Children.Add(opacityAnimation);
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin();
        }

        //eventi associati alle liste
        private void listBoxElenco_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Opened for the query and disposed when the handler ends.
            using (MediaLibrary mediaLibrary = new MediaLibrary())
            {
                try
                {
                    // SelectedIndex is -1 when the selection is cleared, including by this
                    // handler's own reset, which re-enters it and stops here.
                    if (listBoxElenco.SelectedIndex != -1)
                    {
                        // The list animates out before the lookup, so it is hidden even if the
                        // lookup fails.
                        AnimateListOnExit((FrameworkElement)sender);

                        //prelevo il dato in esame
                        SongData sData = (SongData)listBoxElenco.Items[listBoxElenco.SelectedIndex];
                        // Rows whose IsSong is false clear the selection instead of playing. A
                        // song row is matched case-insensitively on title, album and artist; with
                        // no match ElementAt throws and the catch ends the handler before
                        // navigation.
                        if (sData.IsSong) // se è effettivamente una canzone
                        {
                            //con linq cerco la canzone specifica
                            var songs = from song in mediaLibrary.Songs
                                        where sData.Titolo.ToLower() == song.Name.ToLower() && sData.Album.ToLower() == song.Album.Name.ToLower() && sData.Artista.ToLower() == song.Artist.Name.ToLower()
                                        select song;

                            //imposto la proprietà                           
                            App.CurrentSong = songs.ElementAt(0);
                            // Stored for OnBackIsTrue to restore this row on return.
                            App.SongIndex = listBoxElenco.SelectedIndex;
                            //pulisco il valore di remote song
                            App.RemoteSong = null;

                            // Songs mode with shuffle off before LyricPage opens with mode=brani.
                            App.ModeListening = MODE.BRANI;
                            MediaPlayer.IsShuffled = false;
                            
                            //andando alla pagina lettore resetto il clock
                            this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=brani&startPlaying=true", UriKind.Relative));
                        }
                        else
                        {
                            //imposto la selezione a -1 nel caso la lettura alla posizione 0 non sia di una canzone
                            listBoxElenco.SelectedIndex = -1;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// While the jump panel is visible, Back only closes the panel and shows the application
        /// bar again. Otherwise it copies the current song's album, artist and title into App, or
        /// empty strings when there is none, and the default Back handling goes on.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            //controllo se al pressione del tasto back la finestra del jumping è visibile, 
            //la rendo invisibile e imposto il cancel a true per eliminare l'evento di default del tasto back
            if (panelRicerca.Visibility == Visibility.Visible)
            {
                // Cancelling keeps the page from being left.
                e.Cancel = true;
                // The exit animation starts and the panel is collapsed right away in the same
                // step.
                this.AnimateOnExit();
                panelRicerca.Visibility = Visibility.Collapsed;
                this.ApplicationBar.IsVisible = true;
            }
            else
            {
                // Without a current song the stored song details are set to empty strings instead.
                if(App.CurrentSong!=null)
                {
                    App.Album = App.CurrentSong.Album.Name;
                    App.Artist = App.CurrentSong.Artist.Name;
                    App.Title = App.CurrentSong.Name;
                }
                else
                {
                    App.Album = "";
                    App.Artist = "";
                    App.Title = "";
                }
            }

            base.OnBackKeyPress(e);
        }

        //ALBUM
        private void listBoxAlbum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Opened for the album query and disposed when the handler ends.
            using (MediaLibrary mediaLibrary = new MediaLibrary())
            {
                try
                {
                    if (listBoxAlbum.SelectedIndex != -1)
                    {
                        AnimateListOnExit((FrameworkElement)sender);

                        //prelevo il dato in esame
                        Album sData = (Album)listBoxAlbum.Items[listBoxAlbum.SelectedIndex];
                        // An album row is matched case-insensitively on artist and title. If
                        // nothing is playing or the active song belongs to another album, the
                        // first song of the first match becomes current; otherwise the active song
                        // is kept. With no match ElementAt throws and no navigation happens.
                        if (sData.IsAlbum)
                        {
                            //con linq cerco la canzone specifica
                            var albums = from album in mediaLibrary.Albums
                                         where album.Artist.Name.ToLower() == sData.Artista.ToLower() && album.Name.ToLower() == sData.Titolo.ToLower()
                                         select album;

                            //imposto la proprietà
                            if ((MediaPlayer.Queue.ActiveSong == null || MediaPlayer.Queue.ActiveSong.Album != albums.ElementAt(0)))
                                App.CurrentSong = albums.ElementAt(0).Songs[0];
                            else
                                App.CurrentSong = MediaPlayer.Queue.ActiveSong;
                            // Stored for OnBackIsTrue.
                            App.AlbumIndex = listBoxAlbum.SelectedIndex;

                            //pulisco il valore di remote song
                            App.RemoteSong = null;

                            // Album mode with shuffle off before LyricPage opens with mode=album.
                            App.ModeListening = MODE.ALBUM;
                            MediaPlayer.IsShuffled = false;
                            //andando alla pagina lettore resetto il clock
                            this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=album&startPlaying=true", UriKind.Relative));
                        }
                        else
                        {
                            //imposto la selezione a -1 nel caso la lettura alla posizione 0 non sia di una canzone
                            listBoxAlbum.SelectedIndex = -1;
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        //GENERI
        private void listBoxGeneri_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Opened for the genre search and disposed when the handler ends.
            using (MediaLibrary mediaLibrary = new MediaLibrary())
            {
                try
                {
                    if (listBoxGeneri.SelectedIndex != -1)
                    {
                        AnimateListOnExit((FrameworkElement)sender);

                        //prelevo il dato in esame
                        Genere sData = (Genere)listBoxGeneri.Items[listBoxGeneri.SelectedIndex];
                        // Only genre rows go on; other rows leave the selection as it is.
                        if (sData.IsGenere)
                        {
                            // Takes the first genre whose name matches case-insensitively and its
                            // first song; with no match App.CurrentSong keeps its previous value
                            // and the page still navigates.
                            foreach (Genre genere in mediaLibrary.Genres)
                            {
                                if (sData.Nome.ToLower() == genere.Name.ToLower())
                                {
                                    App.CurrentSong = genere.Songs[0];
                                    break;
                                }
                            }


                            // Stored for OnBackIsTrue; App.RemoteSong is not cleared on this path.
                            App.GenreIndex = listBoxGeneri.SelectedIndex;
                            // Genre mode with shuffle off before LyricPage opens with mode=genere.
                            App.ModeListening = MODE.GENERE;
                            MediaPlayer.IsShuffled = false;
                            //andando alla pagina lettore resetto il clock
                            this.NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=genere&startPlaying=true", UriKind.Relative));
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// On each load, checks trial mode first, then reattaches the media-state handler, syncs
        /// the bar and slides the last list back in. Errors are ignored.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // In trial mode, once the play position reaches half the song, e.g. 2 minutes into
                // a 4-minute song, playback stops, a message is shown and About opens; the early
                // return skips the handler registration and the enter animation.
                if (applicationLicense.IsInTrialMode == true && MediaPlayer.Queue.ActiveSong != null)
                {
                    TimeSpan _playingTime = MediaPlayer.PlayPosition;

                    if (_playingTime.TotalMinutes >= MediaPlayer.Queue.ActiveSong.Duration.TotalMinutes/2)
                    {
                        MediaPlayer.Stop();
                        MessageBox.Show("In trial version only half song is avalaible");
                        this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));

                        return;
                    }

                }

                //registro il delegato per la modifica dello stato della canzone
                MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);

                // Removed just before, so this leaves one subscription even though the constructor
                // also added one.
                MediaPlayer.MediaStateChanged += new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                // Called directly so the buttons match the current state without waiting for a
                // state change.
                this.MediaPlayer_MediaStateChanged(null, null);


                //animazione in entrata
                if (last != null)
                {
                    // Undoes the held exit animation on the list that was tapped before leaving
                    // the page.
                    AnimateOnEnter(last);
                }
            }
            catch (Exception ex)
            {
                
            }
         
        }

        /// <summary>
        /// Detaches from the static player event so a page that is not shown no longer updates the
        /// bar.
        /// </summary>
        private void PhoneApplicationPage_Unloaded(object sender, RoutedEventArgs e)
        {
            //al click dei pulsanti, resetto i pulsanti della media
            MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
        }

        //se premo su un brano in remote
        private void listBoxElencoRemote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A song row opens RemotePlayer at the row index in the remote list; non-song rows
            // only clear the selection.
            try
            {
                if (listBoxElencoRemote.SelectedIndex != -1)
                {
                    // Animates out before deciding, so the list hides even for a non-song row.
                    AnimateListOnExit((FrameworkElement)sender);

                    //prelevo il dato in esame
                    SongData sData = (SongData)listBoxElencoRemote.Items[listBoxElencoRemote.SelectedIndex];                    
                    if (sData.IsSong) // se è effettivamente una canzone
                    {
                        // Shuffle is turned off so the remote player gets the order shown in the
                        // list.
                        MediaPlayer.IsShuffled = false;
                                                
                        // The index passed is the list row index, which RemotePlayer receives in
                        // the query string.
                        this.NavigationService.Navigate(new Uri("/RemotePlayer.xaml?indice=" + listBoxElencoRemote.SelectedIndex.ToString(), UriKind.Relative));
                        //resetto l'indice in esame 
                        listBoxElencoRemote.SelectedIndex = -1;
                    }                    
                    else
                    {
                        //imposto la selezione a -1 nel caso la lettura alla posizione 0 non sia di una canzone
                        listBoxElencoRemote.SelectedIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {

            }
          
        }
        #region menu associato alle pagine

        /// <summary>
        /// An artist row opens AlbumArtista with the escaped artist name; ModeListening is set to
        /// ALBUM and shuffle is turned off. Non-artist rows only clear the selection.
        /// </summary>
        private void listBoxArtisti_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (listBoxArtisti.SelectedIndex != -1)
                {
                    AnimateListOnExit((FrameworkElement)sender);

                    //prelevo il dato in esame
                    Artista sData = (Artista)listBoxArtisti.Items[listBoxArtisti.SelectedIndex];
                    if (sData.IsArtist) // se è effettivamente un artista
                    {
                        //escaping per il carattere '&'
                        string data = System.Uri.EscapeDataString(sData.Nome);
                        // Stored for OnBackIsTrue to restore on return.
                        App.ArtistIndex = listBoxArtisti.SelectedIndex;

                        App.ModeListening = MODE.ALBUM;
                        MediaPlayer.IsShuffled = false;

                        this.NavigationService.Navigate(new Uri(System.Uri.EscapeUriString("/AlbumArtista.xaml?name=" + data), UriKind.Relative));
                    }
                    else
                    {
                        //imposto la selezione a -1 nel caso la lettura alla posizione 0 non sia di una canzone
                        listBoxArtisti.SelectedIndex = -1;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        /// <summary>
        /// Opens the jump panel for the selected pivot item: hides the application bar, then for
        /// each Canvas in panelRicerca reads the key text of its first TextBlock, lower-cases it
        /// and looks it up in that list's static group dictionary. A key whose group exists and has
        /// items is painted with the accent brush and can be tapped; others are dimmed and ignore
        /// taps. The panel is shown and animated even when no header matches.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hidden so the bar does not cover the panel; OnBackKeyPress and JumpTo show it again.
            this.ApplicationBar.IsVisible = false;
            
            // The selected header chooses which group dictionary is checked.
            PivotItem selItem = (PivotItem)pivot.SelectedItem;
            //songs
            if (selItem != null && selItem.Header.ToString().ToLower() == "歌曲   ")
            {
                panelRicerca.Visibility = Visibility.Visible;
                this.ApplicationBar.IsVisible = false;

                //controllo dello stato di disabilitazione di un pulsante se non vi è nessun elemento nel pivot
                foreach (Canvas elem in panelRicerca.Children)
                {
                    // Every child of panelRicerca is cast to Canvas, with its first child taken as
                    // the key text.
                    TextBlock key = elem.Children[0] as TextBlock;
                    // Both tests are needed: a missing key or an empty group disables the canvas.
                    if (VirtualizedDataSource.groups.ContainsKey(key.Text.ToLower()) && VirtualizedDataSource.groups[key.Text.ToLower()].HasItems)
                    {
                        // Enabled canvases get full opacity and hit testing so
                        // Canvas_MouseLeftButtonDown can receive the tap.
                        elem.Background = this.phoneAccentColor;
                        elem.IsHitTestVisible = true;
                        key.Foreground = this.phoneForegroundBrush;
                        elem.Opacity = 1;
                    }
                    else
                    {
                        // Disabled canvases cannot be hit, so a tap on an empty group never
                        // reaches JumpTo.
                        elem.Background = this.phoneDisabledColor;
                        key.Foreground = this.phoneTextDisabledColor;
                        elem.Opacity = this.buttonOpacity;
                        elem.IsHitTestVisible = false;
                    }
                }
            }
            else if (selItem != null && selItem.Header.ToString().ToLower() == "专辑    ")
            {
                // Albums are checked against VirtualizedDataSourceAlbum.groupsAlbum.
                panelRicerca.Visibility = Visibility.Visible;
                this.ApplicationBar.IsVisible = false;


                foreach (Canvas elem in panelRicerca.Children)
                {
                    TextBlock key = elem.Children[0] as TextBlock;
                    if (VirtualizedDataSourceAlbum.groupsAlbum.ContainsKey(key.Text.ToLower()) && VirtualizedDataSourceAlbum.groupsAlbum[key.Text.ToLower()].HasItems)
                    {
                        elem.Background = this.phoneAccentColor;
                        elem.IsHitTestVisible = true;
                        key.Foreground = this.phoneForegroundBrush;
                        elem.Opacity = 1;

                    }
                    else
                    {
                        elem.Background = this.phoneDisabledColor;
                        key.Foreground = this.phoneTextDisabledColor;
                        elem.Opacity = this.buttonOpacity;
                        elem.IsHitTestVisible = false;
                    }
                }


            }
            else if (selItem != null && selItem.Header.ToString().ToLower() == "艺术家    ")
            {
                // Artists are checked against VirtualizedDataSourceArtisti.groupsArtists.
                panelRicerca.Visibility = Visibility.Visible;
                this.ApplicationBar.IsVisible = false;

                foreach (Canvas elem in panelRicerca.Children)
                {
                    TextBlock key = elem.Children[0] as TextBlock;
                    if (VirtualizedDataSourceArtisti.groupsArtists.ContainsKey(key.Text.ToLower()) && VirtualizedDataSourceArtisti.groupsArtists[key.Text.ToLower()].HasItems)
                    {
                        elem.Background = this.phoneAccentColor;
                        elem.IsHitTestVisible = true;
                        key.Foreground = this.phoneForegroundBrush;
                        elem.Opacity = 1;

                    }
                    else
                    {
                        elem.Background = this.phoneDisabledColor;
                        key.Foreground = this.phoneTextDisabledColor;
                        elem.Opacity = this.buttonOpacity;
                        elem.IsHitTestVisible = false;
                    }
                }
            }
            else if ((selItem != null && selItem.Header.ToString().ToLower() == "流派    "))
            {
                // Genres are checked against VirtualizedDataSourceGeneri.groupsGeneri.
                panelRicerca.Visibility = Visibility.Visible;
                this.ApplicationBar.IsVisible = false;

                foreach (Canvas elem in panelRicerca.Children)
                {
                    TextBlock key = elem.Children[0] as TextBlock;
                    if (VirtualizedDataSourceGeneri.groupsGeneri.ContainsKey(key.Text.ToLower()) && VirtualizedDataSourceGeneri.groupsGeneri[key.Text.ToLower()].HasItems)
                    {
                        elem.Background = this.phoneAccentColor;
                        elem.IsHitTestVisible = true;
                        key.Foreground = this.phoneForegroundBrush;
                        elem.Opacity = 1;

                    }
                    else
                    {
                        elem.Background = this.phoneDisabledColor;
                        key.Foreground = this.phoneTextDisabledColor;
                        elem.Opacity = this.buttonOpacity;
                        elem.IsHitTestVisible = false;
                    }
                }
            }
            else if ((selItem != null && selItem.Header.ToString().ToLower() == RemoteHeader.ToLower()))
            {
                // The remote pivot item is checked against VirtualizedDataSourceRemote.groups.
                panelRicerca.Visibility = Visibility.Visible;
                this.ApplicationBar.IsVisible = false;

                foreach (Canvas elem in panelRicerca.Children)
                {
                    TextBlock key = elem.Children[0] as TextBlock;
                    if (VirtualizedDataSourceRemote.groups.ContainsKey(key.Text.ToLower()) && VirtualizedDataSourceRemote.groups[key.Text.ToLower()].HasItems)
                    {
                        elem.Background = this.phoneAccentColor;
                        elem.IsHitTestVisible = true;
                        key.Foreground = this.phoneForegroundBrush;
                        elem.Opacity = 1;

                    }
                    else
                    {
                        elem.Background = this.phoneDisabledColor;
                        key.Foreground = this.phoneTextDisabledColor;
                        elem.Opacity = this.buttonOpacity;
                        elem.IsHitTestVisible = false;
                    }
                }
            }

            // Shown for every header, so the panel also opens when no branch matched, with
            // canvases keeping their previous colors.
            panelRicerca.Visibility = Visibility.Visible;
            // Starts the flip-in animation on every canvas.
            this.Animate();

        }

        //invocato con un metodo asinc per evitare lo sleep al click sul pulsante
        private void JumpTo(object obj)
        {
            //setting of jumping index to the song
            Canvas parent = (Canvas)obj;

            // The key is the first TextBlock child of the tapped canvas, the same one Button_Click
            // checked.
            TextBlock key = parent.Children[0] as TextBlock;

            // Moves the selected list to the first item of the tapped key's group, found by
            // looking up that item in the type's flat static list, then hides the panel and shows
            // the bar. Songs and remote use an offset of 3, albums 1 (checked with 2), artists and
            // genres 2. Example: group starts at song 10 in 50 items, 13 < 49, so row 13 is
            // selected; the handler is detached meanwhile so no navigation happens.
            int indice = -1;
            //indicizzato con il selectedIndexChanged
            PivotItem selItem = (PivotItem)(pivot.SelectedItem);

            // The group lookup assumes the key exists; Button_Click leaves canvases without a
            // group untappable.
            if (selItem != null && selItem.Header.ToString().ToLower() == "歌曲   " && VirtualizedDataSource.groups[key.Text.ToLower()].HasItems)
            {

                indice = VirtualizedDataSource.songs.IndexOf(VirtualizedDataSource.groups[key.Text.ToLower()][0]);
                //Visualizzion of jumping index
                listBoxElenco.SelectionChanged -= new SelectionChangedEventHandler(listBoxElenco_SelectionChanged);
                // Reset to 0 with a layout pass before the target index is set, as in
                // OnBackIsTrue.
                listBoxElenco.SelectedIndex = 0;
                listBoxElenco.UpdateLayout();

                //controllo per non uscire dall'intervallo degli indici
                if (indice + 3 < listBoxElenco.Items.Count - 1)
                    listBoxElenco.SelectedIndex = indice + 3;
                else
                    listBoxElenco.SelectedIndex = indice;

                // Reattached once the jump is done so user taps navigate again.
                listBoxElenco.SelectionChanged += new SelectionChangedEventHandler(listBoxElenco_SelectionChanged);
                listBoxElenco.UpdateLayout();
            }

            else if (selItem != null && selItem.Header.ToString().ToLower() == "专辑    " && VirtualizedDataSourceAlbum.groupsAlbum[key.Text.ToLower()].HasItems)
            {
                // Albums select one past the group start even though the bound check uses plus
                // two.
                indice = VirtualizedDataSourceAlbum.albums.IndexOf(VirtualizedDataSourceAlbum.groupsAlbum[key.Text.ToLower()][0]);
                //Visualizzion of jumping index
                listBoxAlbum.SelectionChanged -= new SelectionChangedEventHandler(listBoxAlbum_SelectionChanged);
                listBoxAlbum.SelectedIndex = 0;
                listBoxAlbum.UpdateLayout();

                //controllo per non uscire dall'intervallo degli indici
                if (indice + 2 < listBoxAlbum.Items.Count - 1)
                    listBoxAlbum.SelectedIndex = indice + 1;
                else
                    listBoxAlbum.SelectedIndex = indice;
                listBoxAlbum.SelectionChanged += new SelectionChangedEventHandler(listBoxAlbum_SelectionChanged);
                listBoxAlbum.UpdateLayout();
            }

            else if (selItem != null && selItem.Header.ToString().ToLower() == "艺术家    " && VirtualizedDataSourceArtisti.groupsArtists[key.Text.ToLower()].HasItems)
            {
                // Artists use the plus-two offset.
                indice = VirtualizedDataSourceArtisti.artists.IndexOf(VirtualizedDataSourceArtisti.groupsArtists[key.Text.ToLower()][0]);

                //Visualizzion of jumping index
                listBoxArtisti.SelectionChanged -= new SelectionChangedEventHandler(listBoxArtisti_SelectionChanged);
                listBoxArtisti.SelectedIndex = 0;
                listBoxArtisti.UpdateLayout();

                //controllo per non uscire dall'intervallo degli indici
                if (indice + 2 < listBoxArtisti.Items.Count - 1)
                    listBoxArtisti.SelectedIndex = indice + 2;
                else
                    listBoxArtisti.SelectedIndex = indice;

                listBoxArtisti.SelectionChanged += new SelectionChangedEventHandler(listBoxArtisti_SelectionChanged);
                listBoxArtisti.UpdateLayout();

            }

            else if (selItem != null && selItem.Header.ToString().ToLower() == "流派    " && VirtualizedDataSourceGeneri.groupsGeneri[key.Text.ToLower()].HasItems)
            {
                // Genres use the plus-two offset.
                indice = VirtualizedDataSourceGeneri.genres.IndexOf(VirtualizedDataSourceGeneri.groupsGeneri[key.Text.ToLower()][0]);

                //Visualizzion of jumping index
                listBoxGeneri.SelectionChanged -= new SelectionChangedEventHandler(listBoxGeneri_SelectionChanged);
                listBoxGeneri.SelectedIndex = 0;
                listBoxGeneri.UpdateLayout();

                //controllo per non uscire dall'intervallo degli indici
                if (indice + 2 < listBoxGeneri.Items.Count - 1)
                    listBoxGeneri.SelectedIndex = indice + 2;
                else
                    listBoxGeneri.SelectedIndex = indice;

                listBoxGeneri.SelectionChanged += new SelectionChangedEventHandler(listBoxGeneri_SelectionChanged);
                listBoxGeneri.UpdateLayout();
            }

            else if (selItem != null && selItem.Header.ToString().ToLower() == RemoteHeader.ToLower() && VirtualizedDataSourceRemote.groups[key.Text.ToLower()].HasItems)
            {
                // The remote list uses the same plus-three offset as local songs.
                indice = VirtualizedDataSourceRemote.songs.IndexOf(VirtualizedDataSourceRemote.groups[key.Text.ToLower()][0]);

                //Visualizzion of jumping index
                listBoxElencoRemote.SelectionChanged -= new SelectionChangedEventHandler(listBoxElencoRemote_SelectionChanged);
                listBoxElencoRemote.SelectedIndex = 0;
                listBoxElencoRemote.UpdateLayout();

                //controllo per non uscire dall'intervallo degli indici
                if (indice + 3 < listBoxElencoRemote.Items.Count - 1)
                    listBoxElencoRemote.SelectedIndex = indice + 3;
                else
                    listBoxElencoRemote.SelectedIndex = indice;

                listBoxElencoRemote.SelectionChanged += new SelectionChangedEventHandler(listBoxElencoRemote_SelectionChanged);
                listBoxElencoRemote.UpdateLayout();
            }
            // Runs whatever branch was taken, so the panel always closes after a tap.
            panelRicerca.Visibility = Visibility.Collapsed;
            this.ApplicationBar.IsVisible = true;

        }

        #region Animazioni Jump
        /// <summary>
        /// Gives each jump canvas its own storyboard that turns it one full turn around the X axis,
        /// 360 to 0 degrees over 0.65 s, ending flat. Canvases without a PlaneProjection get one
        /// first.
        /// </summary>
        private void Animate()
        {
            foreach (FrameworkElement element in panelRicerca.Children)
            {
                PlaneProjection planeProjection = element.Projection as PlaneProjection;
                if (planeProjection == null)
                {
                    // Create and set a new PlaneProjection if needed
                    element.Opacity = 0.0;

                    planeProjection = new PlaneProjection();
                    planeProjection.RotationX = 0;
                    element.Projection = planeProjection;
                }

                // Add the animation to the storyboard
                Storyboard storyboard = new Storyboard();

                DoubleAnimation doubleAnimation = new DoubleAnimation();
                doubleAnimation.Duration = TimeSpan.FromSeconds(this.AnimationDuration);
                doubleAnimation.From = 360;
                doubleAnimation.To = 0;

                Storyboard.SetTarget(doubleAnimation, planeProjection);
                Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(PlaneProjection.RotationXProperty));

                storyboard.Children.Add(doubleAnimation);

                storyboard.Begin();
            }
        }

        /// <summary>
        /// Turns each jump canvas around the X axis from 0 to 360 degrees over 0.65 s, one
        /// storyboard per canvas. The starting angle of 180 on a new projection is replaced by From
        /// once the animation starts.
        /// </summary>
        private void AnimateOnExit()
        {
            foreach (FrameworkElement element in panelRicerca.Children)
            {
                PlaneProjection planeProjection = element.Projection as PlaneProjection;
                if (planeProjection == null)
                {
                    // Create and set a new PlaneProjection if needed
                    element.Opacity = 0.0;

                    planeProjection = new PlaneProjection();
                    planeProjection.RotationX = 180;
                    element.Projection = planeProjection;
                }

                // Add the animation to the storyboard
                Storyboard storyboard = new Storyboard();

                DoubleAnimation doubleAnimation = new DoubleAnimation();
                doubleAnimation.Duration = TimeSpan.FromSeconds(this.AnimationDurationOnExit);
                doubleAnimation.From = 0;
                doubleAnimation.To = 360;

                Storyboard.SetTarget(doubleAnimation, planeProjection);
                Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(PlaneProjection.RotationXProperty));

                DoubleAnimation opacityAnimation = new DoubleAnimation();
                opacityAnimation.Duration = TimeSpan.FromSeconds(this.OpacityAnimationDuration);
                opacityAnimation.From = 1;
                opacityAnimation.To = 0;


                Storyboard.SetTarget(opacityAnimation, element);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));


                storyboard.Children.Add(doubleAnimation);
                storyboard.Begin();
            }

        }
        #endregion

        #region canvas ricerca
        //salto alla canzone corrispondente all'index
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // JumpTo is queued with the tapped canvas as its argument so it runs after this
            // handler returns, while the exit flip starts at once.
            JumpToDelegate jump = new JumpToDelegate(JumpTo);
            Dispatcher.BeginInvoke(jump, sender);
            this.AnimateOnExit();
        }




        #endregion

        /// <summary>
        /// Empty; releasing on these canvases does nothing.
        /// </summary>
        private void CANVAS_NUM_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {


        }

        /// <summary>
        /// Empty; changing pivot items does nothing here.
        /// </summary>
        private void pivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Empty; key presses on these canvases do nothing.
        /// </summary>
        private void CANVAS_NUM_KeyDown(object sender, KeyEventArgs e)
        {

        }

        
    }//end partial class
}//end namespace MusicLyric
