/*
 * Plays one song of the PC server's library with its lyrics. Avvia takes entry n of
 * VirtualizedDataSourceRemote.songs and stores it in App.RemoteSong. It then starts two async
 * calls, PlayFile and GetLyricFullPath, each tagged with that song as user state. The completion
 * handlers drop any reply whose state is no longer App.RemoteSong. A successful PlayFile points
 * the media element at the server's MP3 port, and the lyrics replace the empty TestoLrc when they
 * arrive. While the page is loaded, a 250 ms timer highlights the current line, and in trial mode
 * it stops playback at half the song.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;
using MusicLyric.JukeboxOnTheAirWS;

namespace MusicLyric
{
    //riproduce un brano del server PC, trasmesso dalla sua porta MP3, con il suo testo
    public partial class RemotePlayer : PhoneApplicationPage
    {
        /// <summary>
        /// Read on every tick, so a change of license state takes effect during playback.
        /// </summary>
        ApplicationLicense applicationLicense = new ApplicationLicense();
        /// <summary>
        /// One client per page; both handlers are attached once in the constructor, so every call
        /// made through it reports back here.
        /// </summary>
        JunkeboxOnTheAirServiceClient client = new JunkeboxOnTheAirServiceClient();
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Starts empty so the timer can run before any lyric arrives: an empty text has no time
        /// tags, so no line is highlighted.
        /// </summary>
        TestoLrc testo = new TestoLrc("");
        /// <summary>
        /// -1 means no song has started yet; Forward from here asks Avvia for entry 0, while Rewind
        /// asks for -2, which Avvia ignores.
        /// </summary>
        int indice = -1;

        public RemotePlayer()
        {
            InitializeComponent();
            App.ImpostaClient(client);
            client.PlayFileCompleted += new EventHandler<PlayFileCompletedEventArgs>(client_PlayFileCompleted);
            client.GetLyricFullPathCompleted += new EventHandler<GetLyricFullPathCompletedEventArgs>(client_GetLyricFullPathCompleted);
            // Line highlighting lags the audio by at most a quarter of a second.
            timer.Interval = TimeSpan.FromMilliseconds(250);
            timer.Tick += new EventHandler(timer_Tick);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // A missing or non-numeric "indice" throws inside and is swallowed, so the page opens
            // without playing.
            try
            {
                string valore;
                // Coming back from a page further on must not restart the song, so the flag is
                // consumed and the query string is ignored.
                if (App.IsBack)
                    App.IsBack = false;
                else if (NavigationContext.QueryString.TryGetValue("indice", out valore))
                    Avvia(int.Parse(valore));
            }
            catch { }
        }

        //il brano N dei brani remoti: lo chiedo al server, che poi lo trasmette dalla porta MP3
        private void Avvia(int n)
        {
            // Out-of-range requests, e.g. Rewind on entry 0 or Forward on the last one, leave the
            // current song and indice unchanged.
            if (n < 0 || n >= VirtualizedDataSourceRemote.songs.Count)
                return;
            indice = n;
            SongData sData = VirtualizedDataSourceRemote.songs[n];
            // This reference is the token the two completion handlers compare against, so only
            // replies for the latest request are used.
            App.RemoteSong = sData;
            if (MediaPlayer.State != MediaState.Stopped)
                MediaPlayer.Stop();

            PageTitle.Text = sData.Titolo;
            tbxArtista.Text = sData.Artista;
            tbxAlbum.Text = sData.Album;
            tbxAvviso.Text = "正在加载...   ";
            // Clears the previous song's lines while the new ones load.
            testo = new TestoLrc("");
            listBoxTesto.ItemsSource = testo.Righe;
            // Drops the previous stream; the new Source is set only once PlayFile has returned.
            mediaElement.Source = null;

            // The song object travels as user state for the staleness check.
            client.PlayFileAsync(sData.IndiceLibreria, sData);
            client.GetLyricFullPathAsync(sData.Artista, sData.Album, sData.Titolo, sData);
        }

        private void client_PlayFileCompleted(object sender, PlayFileCompletedEventArgs e)
        {
            // Reference comparison: a late reply for a song the user has already skipped is
            // discarded.
            if (e.UserState != App.RemoteSong)
                return;
            if (e.Error != null)
            {
                tbxAvviso.Text = "服务器不可用！               " + e.Error.Message;
                return;
            }
            tbxAvviso.Text = "";
            // The MP3 URL is always the server root, and which song it streams depends on the last
            // PlayFile, hence it is set only here.
            mediaElement.Source = new Uri("http://" + App.ServerIpAddress + ":" + App.MP3ServerPortNumber + "/", UriKind.Absolute);
        }

        private void client_GetLyricFullPathCompleted(object sender, GetLyricFullPathCompletedEventArgs e)
        {
            // Any failure leaves the empty text in place without a message; the song still plays.
            if (e.UserState != App.RemoteSong || e.Error != null || e.Result == null || e.Result.testo == null)
                return;
            testo = new TestoLrc(e.Result.testo);
            listBoxTesto.ItemsSource = testo.Righe;
        }

        //sincronizza la riga con la riproduzione; in prova vale solo metà brano
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Example: with Durata 240, playback is cut once Position reaches 120 seconds, and
                // the user is sent to the About page.
                if (applicationLicense.IsInTrialMode && App.RemoteSong != null && mediaElement.Position.TotalSeconds >= App.RemoteSong.Durata / 2)
                {
                    mediaElement.Stop();
                    MessageBox.Show("In trial version only half song is avalaible");
                    this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
                    return;
                }

                // Shared highlighting helper, with an extra offset of 0.
                LyricPage.EvidenziaRiga(listBoxTesto, testo, mediaElement.Position, 0);
            }
            catch { }
        }

        private void mediaElement_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Button 1 is taken to be play/pause; the catch covers a page without that bar.
                string icona = mediaElement.CurrentState == MediaElementState.Playing ? "icons/pause.png" : "icons/play.png";
                ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IconUri = new Uri(icona, UriKind.Relative);
            }
            catch { }
        }

        private void mediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            tbxAvviso.Text = "服务器不可用！               " + e.ErrorException.Message;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The timer runs only while the page is loaded.
            timer.Start();
        }

        private void PhoneApplicationPage_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // Tells the page navigated back to that it is being returned to.
            App.IsBack = true;
            base.OnBackKeyPress(e);
        }

        private void Rewind_Click(object sender, EventArgs e)
        {
            Avvia(indice - 1);
        }

        private void Play_Click(object sender, EventArgs e)
        {
            if (mediaElement.CurrentState == MediaElementState.Playing)
                mediaElement.Pause();
            else
                mediaElement.Play();
        }

        private void Forward_Click(object sender, EventArgs e)
        {
            Avvia(indice + 1);
        }
    }
}
