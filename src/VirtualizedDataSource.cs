/*
 * Exposes the device media library as read-only, index-based lists of songs and albums for list
 * controls that fetch items by position. Each constructor starts a background thread that sorts
 * every item by name into a static list and buckets the items into static groups keyed "#" and "a"
 * to "z". Until that thread finishes, the indexer falls back to the library's own order. Each
 * indexer call builds a fresh display object with a thumbnail and marks it as a group header when
 * it is the first item of its group. The setter, Contains, and every member that would change,
 * copy or enumerate the list throw NotSupportedException.
 */
using System.Collections;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Microsoft.Phone.BackgroundAudio;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Windows;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public class VirtualizedDataSource : IList, IDisposable
    {
        /// <summary>
        /// One library for this class, shared by all instances and by the sorting thread.
        /// </summary>
        static MediaLibrary library = new MediaLibrary();
        /// <summary>
        /// Replaced as a whole by SongByTitle. It is volatile so other threads see the new
        /// reference once it is assigned.
        /// </summary>
        public static volatile Dictionary<string, SongsInGroup> groups = new Dictionary<string, SongsInGroup>();
        static readonly string Groups = "#abcdefghijklmnopqrstuvwxyz";
        private bool disposed = false;
        /// <summary>
        /// Null until the sorting thread finishes; the indexer checks for this.
        /// </summary>
        public static volatile List<Song> songs;

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // la libreria è statica e condivisa da tutte le istanze: non si chiude qui
                }
                disposed = true;
            }
        }
        /// <summary>
        /// Every new instance starts another sort thread that rebuilds and republishes both static
        /// fields. The thread is not awaited, so the instance answers at once using library order.
        /// </summary>
        public VirtualizedDataSource()
        {
            Thread T = new Thread(SongByTitle);
            T.Start();

        }
        public static void SongByTitle()
        {
            // ToList fixes the sorted order so that indexes stay stable. Sorting by Name uses the
            // default string comparison.
            songs = (from row in library.Songs
                     orderby row.Name                     
                     select row).ToList();

            // i gruppi si preparano a parte e si pubblicano interi: chi li legge non li vede a metà
            Dictionary<string, SongsInGroup> gruppi = new Dictionary<string, SongsInGroup>();
            // All 27 buckets are created up front, so each group exists even when empty, and the
            // indexer's HasItems check decides whether a header can show.
            foreach (char c in Groups)
            {
                gruppi[c.ToString()] = new SongsInGroup(c.ToString());
            }
            foreach (Song s in songs)
            {

                // GetFirstNameKey must return one of the 27 keys, or the dictionary indexer throws
                // KeyNotFoundException on this thread. Songs are added in sorted order, so each
                // group's first element is its first song in the sorted list.
                gruppi[SongData.GetFirstNameKey(s)].Add(s);
            }
            groups = gruppi;
        }
        #region IList Members

        /// <summary>
        /// Counts the library directly rather than the sorted list, so the count is available
        /// before sorting ends.
        /// </summary>
        public int Count
        {
            get { return library.Songs.Count; }
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Returns the SongData's own IndiceLibreria without searching. An argument that is not a
        /// SongData throws InvalidCastException.
        /// </summary>
        public int IndexOf(object value)
        {
            if (value == null) { return -1; }
            SongData s = (SongData)value;
            return s.IndiceLibreria;
        }

        #endregion

        #region IList Members

        public object this[int index]
        {
            get
            {
                SongData d = null;
                Song s;
                // Falls back to the unsorted library while songs is null or too short for the
                // index. The same index can therefore yield a different song before and after
                // sorting finishes.
                if ((songs == null) || (songs.Count <= index))
                {
                    s = library.Songs[index];
                }
                else
                {
                    s = songs.ElementAt(index);
                }
                BitmapImage bmi;
                // A failed thumbnail read is swallowed and leaves an empty BitmapImage. Songs
                // without album art get the bundled audio.png icon instead.
                if (s.Album.HasArt)
                {
                    bmi = new BitmapImage();
                    try
                    {
                        using (System.IO.Stream miniatura = s.Album.GetThumbnail())
                            bmi.SetSource(miniatura);
                    }
                    catch
                    {
                        
                    }
                }
                else
                {
                    bmi = new BitmapImage(new Uri("icons/audio.png", UriKind.Relative));
                }
                // A new SongData is built on every read, so two reads of one index never return
                // the same object.
                d = new SongData(s.Album.Name, s.Name, s.Genre.Name, s.Artist.Name, s.Duration.TotalSeconds, "", "", "", bmi,s.TrackNumber.ToString(),s, "");
                string KeyGroup = SongData.GetFirstNameKey(d);
                // Header test: only the first song of its group shows the group key as
                // ThumbnailText. While groups is still the initial empty dictionary, ContainsKey
                // fails and every item is collapsed.
                if (groups.ContainsKey(KeyGroup) && groups[KeyGroup].HasItems && groups[KeyGroup].ElementAt(0)==s)
                {
                    d.Visibility = Visibility.Visible;
                    d.ThumbnailText = KeyGroup;
                }
                else
                {
                    d.Visibility = Visibility.Collapsed;
                }
                return d;
            }

            set { throw new NotSupportedException(); }
        }

        public int Add(object value)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(object value)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    /// <summary>
    /// Album counterpart of VirtualizedDataSource, with its own static library, sorted list and
    /// groups.
    /// </summary>
    public class VirtualizedDataSourceAlbum : IList, IDisposable
    {
        static MediaLibrary library = new MediaLibrary();
        public static volatile Dictionary<string, AlbumsInGroup> groupsAlbum = new Dictionary<string, AlbumsInGroup>();
        static readonly string Groups = "#abcdefghijklmnopqrstuvwxyz";
        private bool disposed = false;
        /// <summary>
        /// Null until AlbumByTitle finishes; the indexer falls back to library order until then.
        /// </summary>
        public static volatile List<Microsoft.Xna.Framework.Media.Album> albums;

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // la libreria è statica e condivisa da tutte le istanze: non si chiude qui
                }
                disposed = true;
            }
        }
        public VirtualizedDataSourceAlbum()
        {
            Thread T = new Thread(AlbumByTitle);
            T.Start();

        }
        /// <summary>
        /// Same steps as SongByTitle, applied to library albums.
        /// </summary>
        public static void AlbumByTitle()
        {
            albums = (from row in library.Albums
                      orderby row.Name
                      select row).ToList();

            // i gruppi si preparano a parte e si pubblicano interi: chi li legge non li vede a metà
            Dictionary<string, AlbumsInGroup> gruppi = new Dictionary<string, AlbumsInGroup>();
            foreach (char c in Groups)
            {
                gruppi[c.ToString()] = new AlbumsInGroup(c.ToString());
            }
            foreach (Microsoft.Xna.Framework.Media.Album s in albums)
            {

                // The unqualified Album is this namespace's display class, distinct from the fully
                // qualified XNA album iterated here. Its GetFirstNameKey must return one of the 27
                // keys, or this line throws KeyNotFoundException.
                gruppi[Album.GetFirstNameKey(s)].Add(s);
            }
            groupsAlbum = gruppi;
        }
        #region IList Members

        public int Count
        {
            get { return library.Albums.Count; }
        }

        #endregion

        #region IList Members

        /// <summary>
        /// Returns the Index stored when the indexer built the Album, which is the position that
        /// was requested.
        /// </summary>
        public int IndexOf(object value)
        {
            if (value == null) { return -1; }
            Album s = (Album)value;
            return s.Index;
        }

        #endregion

        #region IList Members
        string DumpCache()
        {
            return "";
        }
        public object this[int index]
        {
            get
            {
                Album d = null;
                Microsoft.Xna.Framework.Media.Album a;
                // The fallback to library order applies while albums is null or shorter than the
                // requested index, just as for songs.
                if ((albums == null) || (albums.Count <= index))
                {
                    a = library.Albums[index];
                }
                else
                {
                    a = albums[index];
                }
                BitmapImage bmi;
                if (a.HasArt)
                {
                    bmi = new BitmapImage();
                    try
                    {
                        using (System.IO.Stream miniatura = a.GetThumbnail())
                            bmi.SetSource(miniatura);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    bmi = new BitmapImage(new Uri("icons/audio.png", UriKind.Relative));
                }
                // The requested position becomes the Album's Index, which IndexOf returns later.
                d = new Album(a.Name, a.Artist.Name, bmi,true,"",index);
                string KeyGroup = Album.GetFirstNameKey(d);
                // Marks the album as a header only when it is the first entry of its group; while
                // groupsAlbum is empty, every item is collapsed.
                if (groupsAlbum.ContainsKey(KeyGroup) && groupsAlbum[KeyGroup].HasItems && groupsAlbum[KeyGroup].ElementAt(0) == a)
                {
                    d.Visibility = Visibility.Visible;
                    d.ThumbnailText = KeyGroup;
                }
                else
                {
                    d.Visibility = Visibility.Collapsed;
                }
                return d;
            }

            set { throw new NotSupportedException(); }
        }

        public int Add(object value)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(object value)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
