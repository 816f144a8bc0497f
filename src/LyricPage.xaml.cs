/*
 * Shows the song the phone is playing, with its lyric, and highlights the lyric line that matches
 * the playback position four times a second. Navigation can start playback through AvviaBrano, and
 * both OnNavigatedTo and MediaPlayer.ActiveSongChanged pass the song to MostraBrano. MostraBrano
 * rebuilds the header and calls CaricaTesto, which tries isolated storage first, then the
 * web-service client, then Download. Network results come back through completion handlers into
 * TestoDallaRete, which shows them and may cache them. Every handler checks the result against the
 * shared field brano, so replies for a song no longer shown are dropped. Loaded subscribes to
 * events and starts the timer, and Unloaded undoes both.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;
using MusicLyric.JukeboxOnTheAirWS;

namespace MusicLyric
{
    public partial class LyricPage : PhoneApplicationPage
    {
        //chiave applicazione del traduttore
        private const string chiaveTraduttore = "YOUR_APP_ID";
        /// <summary>
        /// Root folder in isolated storage that holds the cached lyric files, one per artist, album
        /// and title.
        /// </summary>
        private string dirLRCName = "lrc";

        /// <summary>
        /// Checked on every timer tick to enforce the trial limit.
        /// </summary>
        ApplicationLicense applicationLicense = new ApplicationLicense();
        /// <summary>
        /// Its completion handler is attached in the constructor, and the song is passed as
        /// UserState so the handler can drop stale replies.
        /// </summary>
        JunkeboxOnTheAirServiceClient client = new JunkeboxOnTheAirServiceClient();
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// One source is shared by every pivot item, so the chosen offset carries over from song to
        /// song.
        /// </summary>
        NumbersDataSource numeri = new NumbersDataSource();
        /// <summary>
        /// Rebuilt for each song in MostraBrano, and MostraTesto writes the lyric-status labels
        /// into it.
        /// </summary>
        MyPivotItem pivotItem;

        //brano mostrato e il suo testo
        Song brano;
        /// <summary>
        /// Starts as an empty lyric so a timer tick before any song is shown still has something to
        /// query.
        /// </summary>
        TestoLrc testo = new TestoLrc("");
        /// <summary>
        /// Null until a translation arrives, and reset by MostraTesto for each new lyric.
        /// </summary>
        TestoLrc traduzione;
        /// <summary>
        /// Offset chosen in the number selector and passed to IndiceRiga for both the lyric and the
        /// translation; it stays 0 until the user picks one.
        /// </summary>
        int offsetSelettore = 0;

        public LyricPage()
        {
            InitializeComponent();

            ApplicationBarMenuItem itemSettings = new ApplicationBarMenuItem("设置      ");
            itemSettings.Click += new EventHandler(itemSettings_Click);
            ApplicationBarMenuItem itemAbout = new ApplicationBarMenuItem("关于   ");
            itemAbout.Click += new EventHandler(itemAbout_Click);
            ApplicationBarMenuItem itemFeedback = new ApplicationBarMenuItem("反馈   ");
            itemFeedback.Click += new EventHandler(itemFeedback_Click);
            this.ApplicationBar.MenuItems.Add(itemSettings);
            this.ApplicationBar.MenuItems.Add(itemAbout);
            this.ApplicationBar.MenuItems.Add(itemFeedback);

            // The client is configured through App.ImpostaClient before its handler is attached.
            App.ImpostaClient(client);
            client.GetLyricFullPathCompleted += new EventHandler<GetLyricFullPathCompletedEventArgs>(client_GetLyricFullPathCompleted);
            numeri.SelectionChanged += new EventHandler<SelectionChangedEventArgs>(numeri_SelectionChanged);
            Download.Init();
            DownloadTranslate.Init();

            // The timer is only configured here; Loaded starts it.
            timer.Interval = TimeSpan.FromMilliseconds(250);
            timer.Tick += new EventHandler(timer_Tick);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            try
            {
                string mode = "", startPlaying = "";
                NavigationContext.QueryString.TryGetValue("mode", out mode);
                NavigationContext.QueryString.TryGetValue("startPlaying", out startPlaying);

                //di ritorno da impostazioni, info o feedback non riavvio il brano
                if (App.IsBack)
                    App.IsBack = false;
                else if (startPlaying == "true")
                    AvviaBrano(mode.ToLower());

                // Prefers the song the player is actually playing and falls back to
                // App.CurrentSong when the queue is empty; an exception earlier in the try skips
                // this call.
                MostraBrano(MediaPlayer.Queue.ActiveSong ?? App.CurrentSong);
            }
            catch { }
        }

        //avvia App.CurrentSong nella raccolta che il modo indica, da quel brano in poi
        private void AvviaBrano(string mode)
        {
            if (App.CurrentSong == null)
                return;
            //il brano scelto sta già suonando: lo lascio continuare
            if (MediaPlayer.State == MediaState.Playing && MediaPlayer.Queue.ActiveSong == App.CurrentSong)
                return;

            using (MediaLibrary library = new MediaLibrary())
            {
                SongCollection raccolta = null;
                // mode arrives lower-cased; "album" and "artisti" both queue the song's album.
                if (mode == "brani")
                    raccolta = library.Songs;
                else if (mode == "album" || mode == "artisti")
                    raccolta = App.CurrentSong.Album.Songs;
                else if (mode == "genere")
                    raccolta = App.CurrentSong.Genre.Songs;
                else if (mode == "shuffle")
                {
                    //in shuffle tengo quello che suona
                    if (MediaPlayer.State != MediaState.Playing)
                        MediaPlayer.Play(library.Songs);
                    // Shuffle keeps the current queue and starts the whole library only when
                    // nothing is playing.
                    return;
                }
                else if (mode == "fromstartpage" || mode == "from_start_page")
                    App.ModeListening = MODE.FROM_START_PAGE;

                // Reached for an unknown mode or the start-page modes, which only set
                // ModeListening; the song then plays alone.
                if (raccolta == null)
                {
                    MediaPlayer.Play(App.CurrentSong);
                    return;
                }
                // If the song is third in its album, indice becomes 2 and playback starts there
                // and runs through the rest; if it is not found, playback starts at index 0.
                int indice = 0;
                for (int i = 0; i < raccolta.Count; i++)
                {
                    if (raccolta[i] == App.CurrentSong)
                    {
                        indice = i;
                        break;
                    }
                }
                MediaPlayer.Play(raccolta, indice);
            }
        }

        //mostra il brano e ne cerca il testo
        private void MostraBrano(Song song)
        {
            // Both navigation and ActiveSongChanged can report the same song, and re-showing it
            // would cancel downloads and reload the lyric.
            if (song == null || song == brano)
                return;
            brano = song;
            // Kept in step so that Play_Click and AvviaBrano act on the song shown.
            App.CurrentSong = song;

            marqueeTitolo.MarqueeContent = song.Name;
            marqueeTitolo.UpdateLayout();
            marqueeTitolo.StartMarqueeing(MarqueeType.RightToLeft);

            pivotItem = new MyPivotItem(new SongData(song, MediaPlayer.Queue.ActiveSongIndex));
            pivotItem.loopingSel.DataSource = numeri;
            panelBrano.Children.Clear();
            panelBrano.Children.Add(pivotItem);

            // Must run after pivotItem is created, because MostraTesto writes to its labels.
            CaricaTesto();
        }

        #region TESTO

        private string NomeFileTesto()
        {
            // For artist A, album B and song C this gives "lrc/A\B\C.lrc"; the read in CaricaTesto
            // and the write in TestoDallaRete both use this method.
            return dirLRCName + "/" + brano.Artist.Name + "\\" + brano.Album.Name + "\\" + brano.Name + ".lrc";
        }

        //il testo: dallo storage del telefono, poi dal server PC, poi dal sito, come le impostazioni permettono
        private void CaricaTesto()
        {
            // Cancels the previous song's pending downloads and shows the no-lyric state until a
            // source answers.
            Download.CancelDownload();
            DownloadTranslate.CancelDownload();
            MostraTesto("", "没有歌词   ", "");

            // Any storage error leaves this null, and the code falls through to the network
            // sources.
            string testoSalvato = null;
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (isoStore.FileExists(NomeFileTesto()))
                    {
                        using (StreamReader reader = new StreamReader(isoStore.OpenFile(NomeFileTesto(), FileMode.Open, FileAccess.Read)))
                            testoSalvato = reader.ReadToEnd();
                    }
                }
            }
            catch { }

            // An empty cached file counts as missing, and a stored lyric wins over both network
            // sources.
            if (!string.IsNullOrEmpty(testoSalvato))
                MostraTesto(testoSalvato, "有歌词   ", "手机   ");
            else if (App.GetLyricFromWeb)
                client.GetLyricFullPathAsync(brano.Artist.Name, brano.Album.Name, brano.Name, brano);
            else
                CaricaTestoDalSito();
        }

        /// <summary>
        /// UserState is compared by reference to brano. An error, a null result, empty text or an
        /// exception all fall through to the site download.
        /// </summary>
        private void client_GetLyricFullPathCompleted(object sender, GetLyricFullPathCompletedEventArgs e)
        {
            try
            {
                if (e.UserState != brano)
                    return;
                if (e.Error == null && e.Result != null && !string.IsNullOrEmpty(e.Result.testo))
                {
                    TestoDallaRete(e.Result.testo, "服务器   ");
                    return;
                }
            }
            catch { }
            CaricaTestoDalSito();
        }

        private void CaricaTestoDalSito()
        {
            // When this setting is off, the no-lyric placeholder from CaricaTesto stays.
            if (!App.GetLRCFromInternet)
                return;
            // The bar is reset here and hidden again in Download_DownloadComplete.
            pbDownload.Value = 0;
            pbDownload.Visibility = Visibility.Visible;
            Download.GetDownload(brano.Name, brano.Artist.Name, brano.Album.Name);
        }

        private void Download_DownloadProgress(DownloadProgressEventArgs e)
        {
            // Moves the update onto the UI thread before it touches the progress bar.
            Dispatcher.BeginInvoke(() => pbDownload.Value = e.Value);
        }

        private void Download_DownloadComplete(DonwloadEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                // The bar is hidden whatever the outcome; the text is used only if its title and
                // artist match the song shown now.
                pbDownload.Visibility = Visibility.Collapsed;
                //un download fallito torna senza titolo
                if (brano != null && e.Titolo == brano.Name && e.Artista == brano.Artist.Name && !string.IsNullOrEmpty(e.Testo))
                    TestoDallaRete(e.Testo, "网络   ");
            });
        }

        //un testo preso dalla rete sostituisce la copia nello storage se UpdateLyrics è attivo
        private void TestoDallaRete(string lrc, string fonte)
        {
            // Shows the lyric before saving, so a failed save doesn't affect the display;
            // FileMode.Create overwrites any older copy.
            MostraTesto(lrc, "有歌词   ", fonte);
            if (!App.UpdateLyrics)
                return;
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    isoStore.CreateDirectory(dirLRCName + "/" + brano.Artist.Name + "/" + brano.Album.Name);
                    using (StreamWriter writeFile = new StreamWriter(isoStore.OpenFile(NomeFileTesto(), FileMode.Create, FileAccess.Write)))
                        writeFile.Write(lrc);
                }
            }
            catch { }
        }

        private void MostraTesto(string lrc, string trovato, string fonte)
        {
            // Replaces the parsed lyric, drops the previous song's translation and rebinds the
            // list; trovato and fonte fill the two status labels.
            testo = new TestoLrc(lrc);
            traduzione = null;
            tbxTraduzione.Text = "";
            listBoxTesto.ItemsSource = testo.Righe;
            pivotItem.tbxIsThereLrc.Text = trovato;
            pivotItem.tbxIsThereLrc1.Text = fonte;
            // A translation into App.Language is requested only for a non-empty lyric and only
            // when the setting is on.
            if (lrc != "" && App.GetLyricTranslation)
                DownloadTranslate.GetDownload(chiaveTraduttore, lrc, brano.Name, brano.Album.Name, brano.Artist.Name, App.Language);
        }

        private void DownloadTranslate_DownloadComplete(DonwloadEventArgs e)
        {
            Dispatcher.BeginInvoke(() =>
            {
                // Only the title is checked; an unsynchronized translation is shown whole, and a
                // synchronized one is left for timer_Tick to show line by line.
                if (brano == null || e.Titolo != brano.Name || string.IsNullOrEmpty(e.Testo))
                    return;
                traduzione = new TestoLrc(e.Testo);
                if (!traduzione.Sincronizzato)
                    tbxTraduzione.Text = e.Testo;
            });
        }

        //seleziona e mostra nella lista la riga del testo alla posizione data (anche per RemotePlayer)
        internal static void EvidenziaRiga(ListBox lista, TestoLrc testo, TimeSpan posizione, int offset)
        {
            // Only a synchronized lyric is highlighted. Comparing with SelectedIndex avoids
            // scrolling again on every tick, and a negative row clears the selection without
            // scrolling.
            int riga = testo.IndiceRiga(posizione, offset);
            if (testo.Sincronizzato && riga != lista.SelectedIndex)
            {
                lista.SelectedIndex = riga;
                if (riga >= 0)
                    lista.ScrollIntoView(lista.Items[riga]);
            }
        }

        private void numeri_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assumes the items in numeri are ints.
            offsetSelettore = (int)numeri.SelectedItem;
        }

        //sincronizza la riga con la riproduzione; in prova vale solo metà brano
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Song attivo = MediaPlayer.Queue.ActiveSong;
                // For a 4-minute song in trial mode, playback stops at 2 minutes, a message is
                // shown and the page navigates to About.
                if (applicationLicense.IsInTrialMode && attivo != null && MediaPlayer.PlayPosition.TotalMinutes >= attivo.Duration.TotalMinutes / 2)
                {
                    MediaPlayer.Stop();
                    MessageBox.Show("In trial version only half song is avalaible");
                    this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
                    return;
                }

                // The lyric and the translation use the same position and offset, so the
                // translated line follows the highlighted one; a negative index blanks the
                // translation.
                EvidenziaRiga(listBoxTesto, testo, MediaPlayer.PlayPosition, offsetSelettore);
                if (traduzione != null && traduzione.Sincronizzato)
                {
                    int rigaTradotta = traduzione.IndiceRiga(MediaPlayer.PlayPosition, offsetSelettore);
                    tbxTraduzione.Text = rigaTradotta >= 0 ? traduzione.Righe[rigaTradotta].Testo : "";
                }
            }
            catch { }
        }
        #endregion

        #region PAGINA

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing each handler before adding it keeps repeated Loaded events from subscribing
            // twice to the static MediaPlayer events.
            MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
            MediaPlayer.MediaStateChanged += new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
            MediaPlayer.ActiveSongChanged -= new EventHandler<EventArgs>(MediaPlayer_ActiveSongChanged);
            MediaPlayer.ActiveSongChanged += new EventHandler<EventArgs>(MediaPlayer_ActiveSongChanged);
            Download.DownloadComplete += Download_DownloadComplete;
            Download.DownloadProgress += Download_DownloadProgress;
            DownloadTranslate.DownloadComplete += DownloadTranslate_DownloadComplete;
            // Called directly so the play/pause icon matches the current state as soon as the page
            // appears.
            this.MediaPlayer_MediaStateChanged(null, null);
            timer.Start();
        }

        private void PhoneApplicationPage_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
            MediaPlayer.ActiveSongChanged -= new EventHandler<EventArgs>(MediaPlayer_ActiveSongChanged);
            Download.DownloadComplete -= Download_DownloadComplete;
            Download.DownloadProgress -= Download_DownloadProgress;
            DownloadTranslate.DownloadComplete -= DownloadTranslate_DownloadComplete;
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // OnNavigatedTo reads and clears App.IsBack; cancelling the downloads keeps their
            // results from arriving after the page is left.
            App.IsBack = true;
            Download.CancelDownload();
            DownloadTranslate.CancelDownload();
            base.OnBackKeyPress(e);
        }

        private void MediaPlayer_ActiveSongChanged(object sender, EventArgs e)
        {
            MostraBrano(MediaPlayer.Queue.ActiveSong);
        }

        private void MediaPlayer_MediaStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The play/pause button is found by position, Buttons[1]; any error here is
                // swallowed.
                string icona = MediaPlayer.State == MediaState.Playing ? "icons/pause.png" : "icons/play.png";
                ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IconUri = new Uri(icona, UriKind.Relative);
            }
            catch { }
        }

        private void Rewind_Click(object sender, EventArgs e)
        {
            MediaPlayer.MovePrevious();
        }

        private void Play_Click(object sender, EventArgs e)
        {
            try
            {
                // Playing pauses and paused resumes; any other state plays App.CurrentSong alone
                // from the start.
                if (MediaPlayer.State == MediaState.Playing)
                    MediaPlayer.Pause();
                else if (MediaPlayer.State == MediaState.Paused)
                    MediaPlayer.Resume();
                else if (App.CurrentSong != null)
                    MediaPlayer.Play(App.CurrentSong);
            }
            catch { }
        }

        private void Forward_Click(object sender, EventArgs e)
        {
            MediaPlayer.MoveNext();
        }

        private void itemSettings_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
        }

        private void itemAbout_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        //nessuna delle fonti di oggi dà gli id del testo: restano vuoti
        private void itemFeedback_Click(object sender, EventArgs e)
        {
            // The feedback page gets empty lyric and track ids and restartMP=false.
            NavigationService.Navigate(new Uri("/LyricFeedback.xaml?lyric_id=&track_id=&restartMP=false", UriKind.Relative));
        }
        #endregion
    }
}
