/*
 * Serves library artists by index, turning each one into an Artista row whose Visibility marks
 * whether it is the first of its letter group. Each new instance starts a background thread that
 * sorts every library artist by name and buckets them under '#' and a to z. The results go into
 * static fields shared by all instances. Until that work has finished, the indexer falls back to
 * the library's own order and marks no headers. Of the IList members, only Count, IndexOf and the
 * indexer getter read any data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using System.Collections;
using System.Windows.Resources;
using System.Windows;
using System.Threading;

namespace MusicLyric
{
    public class VirtualizedDataSourceArtisti : IList, IDisposable
    {
        bool disposed;
        
        /// <summary>
        /// The library artists sorted by name. This is null until the first background sort
        /// finishes, and each rerun replaces it whole.
        /// </summary>
        public static volatile List<Artist> artists;
        /// <summary>
        /// The buckets keyed '#' and a to z. It starts empty, so no row counts as a header until
        /// the first build is published.
        /// </summary>
        public static volatile Dictionary<string, ArtistsInGroup> groupsArtists = new Dictionary<string, ArtistsInGroup>();
        private static MediaLibrary library = new MediaLibrary();
        /// <summary>
        /// The 27 group keys. GetFirstNameKey only ever returns one of these, so the bucket lookup
        /// in ArtistByName always finds its key.
        /// </summary>
        private static readonly string Groups = "#abcdefghijklmnopqrstuvwxyz";
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A repeated call returns early. Apart from the flag, nothing is released here.
            if (disposed)
                return;
            
            if (disposing)
            {
                // la libreria è statica e condivisa da tutte le istanze: non si chiude qui
            }

            disposed = true;
        }

        public VirtualizedDataSourceArtisti()
        {
            // Each instance starts its own rebuild of the shared statics. The constructor returns
            // without waiting for it.
            Thread t = new Thread(ArtistByName);
            t.Start();
        }

        public static void ArtistByName()
        {
            // The sorted list is assigned before the buckets are published. For a short time the
            // indexer can therefore read sorted artists while the buckets are still the old or
            // empty ones.
            artists = (from row in library.Artists
                        orderby row.Name
                        select row).ToList();

            // i gruppi si preparano a parte e si pubblicano interi: chi li legge non li vede a metà
            var gruppi = new Dictionary<string, ArtistsInGroup>();
            foreach (char c in Groups)
            {
                gruppi[c.ToString()] = new ArtistsInGroup(c.ToString());
            }

            // Artists are added in sorted order, so the first element of each bucket is the first
            // artist of that key by name. The indexer relies on this to pick headers.
            foreach (var c in artists)
            {
                gruppi[Artista.GetFirstNameKey(c)].Add(c);
            }
            groupsArtists = gruppi;

        }

        public int Count
        {
            get
            {
                // The count comes straight from the library rather than from the sorted list, so
                // it is available before the sort ends.
                return library.Artists.Count;
            }
        }

        public int IndexOf(object value)
        {
            if (value == null)
                return -1;

            Artista c = (Artista)value;
            // Returns the position stored when the indexer built this row. Any value that is not
            // an Artista throws InvalidCastException.
            return c.Index;
        }

        public object this[int index]
        {
            get
            {
                Artista obj = null;
                Artist artist;
                
                // This uses the library's unsorted order while the sorted list is missing or
                // shorter than the index. For example, index 5 read before the sort ends returns
                // library.Artists[5].
                if (artists == null || artists.Count <= index)
                {
                    artist = library.Artists[index];
                }
                else
                {
                    artist = artists[index];
                }

                
                obj = new Artista(artist.Name, Visibility.Collapsed, null, "", index);
                obj.IsArtist = true;
                string key = Artista.GetFirstNameKey(obj);
                // A row becomes a visible header showing its key only when its artist is the first
                // in its bucket. For example, with "Abba" and "Adele" in bucket "a", only Abba's
                // row gets Visible and the caption "a".
                if (groupsArtists.ContainsKey(key) && groupsArtists[key].HasItems && groupsArtists[key].ElementAt(0) == artist)
                {
                    obj.Visibility = Visibility.Visible;
                    obj.ThumbnailText = key;
                }
                else
                {
                    obj.Visibility = Visibility.Collapsed;
                }
                
                return obj;

            }
            set
            {
                throw new NotImplementedException();
            }
        }

        private string DumpCache()
        {
            string ids = "";

            return ids;
        }

        public int Add(object value)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public bool Contains(object value)
        {
            throw new NotImplementedException();
        }

        public void Insert(int index, object value)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return false; }
        }

        public IEnumerator GetEnumerator()
        {
            throw new NotImplementedException();
        }
    }
}
