/*
 * Shows the albums of one artist from the phone's media library as a list, and hands playback off
 * to the lyric page or the remote player page. On a fresh navigation, OnNavigatedTo reads the
 * artist name from the query string, and LoadData runs later from the Loaded handler through the
 * dispatcher. When the static App.IsBack flag is set, OnNavigatedTo instead keeps the existing
 * list or rebuilds it from App.CurrentSong's artist, then slides it back in. The application bar
 * buttons follow MediaPlayer state through a handler that is registered on load and removed on
 * unload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Shell;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Microsoft.Advertising.Mobile;
using Microsoft.Advertising.Mobile.UI;

namespace MusicLyric
{
    public partial class AlbumArtista : PhoneApplicationPage
    {
        /// <summary>
        /// Artist name set in OnNavigatedTo, from the query string or from App.CurrentSong, and
        /// compared ignoring case in LoadData.
        /// </summary>
        string name = "";
        FrameworkElement last;
        /// <summary>
        /// Checked in the Loaded handler to enforce the half-song limit of the trial.
        /// </summary>
        ApplicationLicense applicationLicense = new ApplicationLicense();

        #region Animazioni
        /// <summary>
        /// Both animations use these two durations, so the slide and the fade finish together after
        /// 0.5 seconds.
        /// </summary>
        double ListAnimationDuration = 0.5;
        double ListOpacityAnimationDuration = 0.5;
        /// <summary>
        /// Slides the element down by a projection offset of 680 while fading it from opaque to
        /// transparent. It runs before the page is left by the back key or by an album selection.
        /// Any failure is swallowed, so navigation still happens without the animation.
        /// </summary>
        private void AnimateListOnExit(FrameworkElement element)
        {
            try
            {
                last = element;
                PlaneProjection projection = element.Projection as PlaneProjection;
                // A new projection starts at offset 0. An existing one keeps its current value,
                // but the animation's From of 0 sets the starting point anyway.
                if (projection == null)
                {
                    projection = new PlaneProjection();
                    projection.GlobalOffsetY = 0;
                    element.Projection = projection;
                }
                Storyboard storyboard = new Storyboard();
                DoubleAnimation projectionGlobalOffsetYAnimation = new DoubleAnimation();
                projectionGlobalOffsetYAnimation.Duration = TimeSpan.FromSeconds(ListAnimationDuration);
                projectionGlobalOffsetYAnimation.From = 0;
                projectionGlobalOffsetYAnimation.To = 680;
                Storyboard.SetTarget(projectionGlobalOffsetYAnimation, projection);
                Storyboard.SetTargetProperty(projectionGlobalOffsetYAnimation, new PropertyPath(PlaneProjection.GlobalOffsetYProperty));

                DoubleAnimation opacityAnimation = new DoubleAnimation();
                opacityAnimation.Duration = TimeSpan.FromSeconds(ListOpacityAnimationDuration);
                opacityAnimation.From = 1;
                opacityAnimation.To = 0;
                Storyboard.SetTarget(opacityAnimation, element);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

                storyboard.Children.Add(projectionGlobalOffsetYAnimation);
                storyboard.Children.Add(opacityAnimation);
                storyboard.Begin();
            }
            catch { }
        }
        /// <summary>
        /// Mirror of the exit animation: the element rises from offset 680 back to 0 while fading
        /// in, so a list that left by sliding down returns along the same path.
        /// </summary>
        private void AnimateOnEnter(FrameworkElement element)
        {
            try
            {
                PlaneProjection projection = element.Projection as PlaneProjection;
                if (projection == null)
                {
                    projection = new PlaneProjection();
                    projection.GlobalOffsetY = 680;
                    element.Projection = projection;
                }

                Storyboard storyboard = new Storyboard();
                DoubleAnimation projectionGlobalOffsetYAnimation = new DoubleAnimation();
                projectionGlobalOffsetYAnimation.Duration = TimeSpan.FromSeconds(ListAnimationDuration);
                projectionGlobalOffsetYAnimation.From = 680;
                projectionGlobalOffsetYAnimation.To = 0;

                Storyboard.SetTarget(projectionGlobalOffsetYAnimation, projection);
                Storyboard.SetTargetProperty(projectionGlobalOffsetYAnimation, new PropertyPath(PlaneProjection.GlobalOffsetYProperty));
                DoubleAnimation opacityAnimation = new DoubleAnimation();
                opacityAnimation.Duration = TimeSpan.FromSeconds(ListOpacityAnimationDuration);
                opacityAnimation.From = 0;
                opacityAnimation.To = 1;
                Storyboard.SetTarget(opacityAnimation, element);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

                storyboard.Children.Add(projectionGlobalOffsetYAnimation);
                storyboard.Children.Add(opacityAnimation);

                storyboard.Begin();
            }
            catch { }
        }
        #endregion

        public AlbumArtista()
        {
            InitializeComponent();
            // The menu items are built in code rather than XAML and are wired to handlers that
            // open the Settings and About pages.
            ApplicationBarMenuItem itemSettings = new ApplicationBarMenuItem("设置      ");
            itemSettings.Click += new EventHandler(itemSettings_Click);
            ApplicationBarMenuItem itemAbout = new ApplicationBarMenuItem("关于   ");
            itemAbout.Click += new EventHandler(itemAbout_Click);
            this.ApplicationBar.MenuItems.Add(itemSettings);
            this.ApplicationBar.MenuItems.Add(itemAbout);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        private void LoadData()
        {
            // Walks the library's artists and stops at the first whose name equals name ignoring
            // case. If no artist matches, the list is left as it was. Any exception ends the whole
            // load silently.
            using (MediaLibrary library = new MediaLibrary())
            {
                try
                {
                    foreach (Artist artist in library.Artists)
                    {
                        if (name.ToLower() == artist.Name.ToLower())
                        {
                            ObservableCollection<Album> elenco = new ObservableCollection<Album>();
                            // Albums are sorted by name. When the artist reports no albums at all,
                            // the else branch rebuilds the album entries from the artist's songs
                            // instead.
                            var orderedAlbums = artist.Albums.OrderBy(x => x.Name);
                            if (orderedAlbums.Count() > 0)
                            {
                                foreach (Microsoft.Xna.Framework.Media.Album album in orderedAlbums)
                                {
                                    // Albums with an empty name are skipped and get no list entry.
                                    if (album.Name != "")
                                    {
                                        BitmapImage bmp = new BitmapImage();
                                        // Uses the album thumbnail when art exists, otherwise the
                                        // bundled audio icon. If the stream fails, the BitmapImage
                                        // stays empty, but the album is still added.
                                        if (album.HasArt)
                                        {
                                            try
                                            {
                                                using (Stream miniatura = album.GetThumbnail())
                                                    bmp.SetSource(miniatura);
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                using (Stream stream = Application.GetResourceStream(new Uri("icons/audio.png", UriKind.Relative)).Stream)
                                                    bmp.SetSource(stream);
                                            }
                                            catch { }
                                        }
                                        // Each entry carries the album title and artist name that
                                        // listBoxAlbum_SelectionChanged later matches against the
                                        // library, ignoring case.
                                        elenco.Add(new Album(album.Name, album.Artist.Name, bmp, true, "", -1));
                                    }
                                }
                            }
                            else
                            {
                                // Used only as a set of album names already seen, so each album
                                // appears once, in the order its first song is met rather than
                                // sorted. Example: songs from albums A, B, A give the entries A
                                // and B. The name is recorded before the song-name check, so an
                                // album whose first song has an empty name gets no entry.
                                Dictionary<string, string> dict = new Dictionary<string, string>();
                                foreach (Song song in artist.Songs)
                                {
                                    if (!dict.ContainsKey(song.Album.Name))
                                    {
                                        dict.Add(song.Album.Name, song.Album.Name);
                                        if (song.Name != "")
                                        {
                                            BitmapImage bmp = new BitmapImage();
                                            if (song.Album.HasArt)
                                            {
                                                try
                                                {
                                                    using (Stream miniatura = song.Album.GetThumbnail())
                                                        bmp.SetSource(miniatura);
                                                }
                                                catch { }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    using (Stream stream = Application.GetResourceStream(new Uri("icons/audio.png", UriKind.Relative)).Stream)
                                                        bmp.SetSource(stream);
                                                }
                                                catch { }
                                            }
                                            elenco.Add(new Album(song.Album.Name, song.Album.Artist.Name, bmp, true, "", -1));
                                        }
                                    }
                                }
                            }

                            // Detaches and empties the list before binding the new collection. The
                            // break then stops the search at the first matching artist.
                            listBoxAlbum.DataContext = null;
                            listBoxAlbum.Items.Clear();
                            listBoxAlbum.DataContext = elenco;
                            break;
                        }
                    }
                }
                catch { }
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            try
            {
                // The query string is not read on this path: the list is rebuilt only when it is
                // empty, using the artist of App.CurrentSong, and then animated back in.
                if (App.IsBack)
                {
                    if (listBoxAlbum == null || listBoxAlbum.Items == null || listBoxAlbum.Items.Count == 0)
                    {
                        name = App.CurrentSong.Artist.Name;
                        LoadData();
                    }
                    AnimateOnEnter(listBoxAlbum);
                }
                else
                {
                    // The name is unescaped before it is shown as the title and used for matching.
                    // The actual load happens later, in PhoneApplicationPage_Loaded.
                    if (this.NavigationContext.QueryString.TryGetValue("name", out name))
                    {
                        name = System.Uri.UnescapeDataString(name);
                        PageTitle.Text = name;
                    }
                }
                base.OnNavigatedTo(e);
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Lets LoadData be queued on the dispatcher from the Loaded handler.
        /// </summary>
        private delegate void LoadDataDelegate();
        /// <summary>
        /// 页面加载
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // In trial mode, once the active song has played half its length, playback stops
                // and the user is sent to the About page. Returning at that point skips the event
                // registration and the data load. Example: at 2.0 of 3.5 minutes, 2.0 >= 1.75, so
                // it stops.
                if (applicationLicense.IsInTrialMode && MediaPlayer.Queue.ActiveSong != null)
                {
                    TimeSpan playPosition = MediaPlayer.PlayPosition;
                    if (playPosition.TotalMinutes >= MediaPlayer.Queue.ActiveSong.Duration.TotalMinutes / 2)
                    {
                        MediaPlayer.Stop();
                        MessageBox.Show("In trial version only half song is avalaible");
                        NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
                        return;
                    }
                }

                //registro il delegato per la modifica dello stato della canzone
                MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                // Removing the handler first keeps a single subscription if Loaded fires more than
                // once. Delegates built from the same method and target compare equal, so the
                // removal matches the earlier subscription.
                MediaPlayer.MediaStateChanged += new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
                // Called once directly so the buttons match the current player state without
                // waiting for a change event.
                this.MediaPlayer_MediaStateChanged(null, null);

                // The back path clears App.IsBack after OnNavigatedTo has used it, so the next
                // forward navigation loads data normally.
                if (App.IsBack)
                {
                    App.IsBack = false;
                }
                else
                {
                    LoadDataDelegate loadData = new LoadDataDelegate(LoadData);
                    // BeginInvoke queues the load to run after this handler returns, instead of
                    // inside it.
                    Dispatcher.BeginInvoke(loadData, null);
                }
            }
            catch { }

        }

        private void PhoneApplicationPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Without this, the static MediaPlayer event would keep a delegate to this page after
            // it leaves.
            MediaPlayer.MediaStateChanged -= new EventHandler<EventArgs>(MediaPlayer_MediaStateChanged);
        }

        private void Rewind_Click(object sender, EventArgs e)
        {
            MediaPlayer.MovePrevious();
        }

        private void Play_Click(object sender, EventArgs e)
        {
            using (MediaLibrary library = new MediaLibrary())
            {
                try
                {
                    // Acts as a toggle: it pauses if playing. Otherwise a pending remote song
                    // takes priority and opens RemotePlayer with its position in
                    // VirtualizedDataSourceRemote.songs, which is -1 if absent. Failing that, the
                    // lyric page opens with the queue's active song, the song chosen earlier, or
                    // the first library song, in that order.
                    if (MediaPlayer.State == MediaState.Playing)
                    {
                        MediaPlayer.Pause();
                        return;
                    }
                    else
                    {
                        if (App.RemoteSong != null)
                        {
                            NavigationService.Navigate(new Uri("/RemotePlayer.xaml?indice=" + VirtualizedDataSourceRemote.songs.IndexOf(App.RemoteSong), UriKind.Relative));
                            return;
                        }
                        if (MediaPlayer.Queue.ActiveSong != null)
                        {
                            App.CurrentSong = Microsoft.Xna.Framework.Media.MediaPlayer.Queue.ActiveSong;
                        }
                        if (App.CurrentSong == null)
                        {
                            // Throws on an empty library; the catch swallows the exception and no
                            // navigation happens.
                            App.CurrentSong = library.Songs[0];
                        }
                        NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=" + App.ModeListening.ToString() + "&startPlaying=true", UriKind.Relative));
                        return;
                    }
                }
                catch { }
            }
        }

        private void Forward_Click(object sender, EventArgs e)
        {
            MediaPlayer.MoveNext();
        }

        /// <summary>
        /// Buttons are addressed by position: buttons 0 and 2 are enabled in every listed state.
        /// Button 1 shows the pause icon while playing and the play icon otherwise. Adding or
        /// reordering application bar buttons changes what these indexes refer to.
        /// </summary>
        private void MediaPlayer_MediaStateChanged(object sender, EventArgs e)
        {
            switch (MediaPlayer.State)
            {
                case MediaState.Playing:
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[0]).IsEnabled = true;
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IconUri = new Uri("icons/pause.png", UriKind.Relative);
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IsEnabled = true;
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[2]).IsEnabled = true;
                    break;
                case MediaState.Paused:
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[0]).IsEnabled = true;
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IconUri = new Uri("icons/play.png", UriKind.Relative);
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IsEnabled = true;
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[2]).IsEnabled = true;
                    break;
                case MediaState.Stopped:
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[0]).IsEnabled = true;
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IconUri = new Uri("icons/play.png", UriKind.Relative);
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[1]).IsEnabled = true;
                    ((ApplicationBarIconButton)this.ApplicationBar.Buttons[2]).IsEnabled = true;
                    break;
            }
        }
        private void itemAbout_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }
        private void itemSettings_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
        }

        /// <summary>
        /// The back press is not cancelled. It starts the exit animation and sets App.IsBack for
        /// the page returned to. The finally block runs the base handler even if those steps fail.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                AnimateListOnExit(listBoxAlbum);
                App.IsBack = true;
                App.IsBackFromRicerca = false;
            }
            catch{}
            finally{base.OnBackKeyPress(e); }

        }

        private void listBoxAlbum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (MediaLibrary library = new MediaLibrary())
            {
                try
                {

                    // Resetting SelectedIndex to -1 below raises this event again; this check
                    // makes that second call do nothing.
                    if (listBoxAlbum.SelectedIndex != -1)
                    {
                        MediaPlayer.IsShuffled = false;
                        AnimateListOnExit(listBoxAlbum);
                        //读取数据实体
                        Album sData = (Album)listBoxAlbum.Items[listBoxAlbum.SelectedIndex];
                        if (sData.IsAlbum)
                        {
                            // Finds the library album by artist and title, ignoring case. If none
                            // matches, ElementAt(0) throws and the catch ends the handler.
                            IEnumerable<Microsoft.Xna.Framework.Media.Album> albums = library.Albums.Where(x => x.Artist.Name.ToLower() == sData.Artista.ToLower() && x.Name.ToLower() == sData.Titolo.ToLower());
                            // If this album is already playing, the active song is kept so
                            // playback continues where it is; otherwise playback starts from the
                            // album's first song.
                            if(MediaPlayer.Queue.ActiveSong == null ||MediaPlayer.Queue.ActiveSong.Album != albums.ElementAt<Microsoft.Xna.Framework.Media.Album>(0))
                            {
                                App.CurrentSong = albums.ElementAt<Microsoft.Xna.Framework.Media.Album>(0).Songs[0];
                            }
                            else
                            {
                                App.CurrentSong = MediaPlayer.Queue.ActiveSong;
                            }
                            // Clearing RemoteSong stops Play_Click from routing to the remote
                            // player afterwards.
                            App.RemoteSong = null;
                            NavigationService.Navigate(new Uri("/LyricPage.xaml?mode=album&startPlaying=true", UriKind.Relative));
                            listBoxAlbum.SelectedIndex = -1;
                        }
                        else
                            listBoxAlbum.SelectedIndex = -1;
                    }
                }
                catch { }
            }
        }
    }
}
