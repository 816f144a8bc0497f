/*
 * Serves library genres by index, turning each one into a Genere row whose Visibility marks
 * whether it is the first of its letter group. Each new instance starts a background thread that
 * sorts all library genres by name and sorts them into buckets keyed '#' and a to z. The results
 * go into static fields shared by every instance. Before that work finishes, rows come from the
 * library's own order and none is marked as a header. Of the IList members, only Count, IndexOf
 * and the indexer getter read any data.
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
    public class VirtualizedDataSourceGeneri : IList, IDisposable
    {
        bool disposed;

        /// <summary>
        /// The library genres sorted by name. This is null until the first background sort
        /// finishes, and each rerun replaces it whole.
        /// </summary>
        public static volatile List<Genre> genres;
        /// <summary>
        /// The buckets keyed '#' and a to z. It starts empty, so every row stays collapsed until
        /// the first build is published.
        /// </summary>
        public static volatile Dictionary<string, GenresInGroup> groupsGeneri = new Dictionary<string, GenresInGroup>();
        /// <summary>
        /// GetFirstNameKey only ever yields one of these 27 keys, so the bucket lookup in
        /// GenresByName never misses.
        /// </summary>
        private static readonly string Groups = "#abcdefghijklmnopqrstuvwxyz";
        private static MediaLibrary library = new MediaLibrary();
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call returns early. Apart from the flag, nothing is released here.
            if (disposed)
                return;
            
            if (disposing)
            {
                // la libreria è statica e condivisa da tutte le istanze: non si chiude qui
            }

            disposed = true;
        }

        public VirtualizedDataSourceGeneri()
        {
            // Every instance triggers a fresh rebuild of the shared statics on its own thread.
            // Construction does not wait for it.
            Thread t = new Thread(GenresByName);
            t.Start();
        }

        public static void GenresByName()
        {
            // The sorted list is set before the buckets are published, so the indexer may briefly
            // see sorted genres with the old or empty buckets.
            genres = (from row in library.Genres
                        orderby row.Name
                        select row).ToList();

            // i gruppi si preparano a parte e si pubblicano interi: chi li legge non li vede a metà
            var gruppi = new Dictionary<string, GenresInGroup>();
            foreach (char c in Groups)
            {
                gruppi[c.ToString()] = new GenresInGroup(c.ToString());
            }

            // Genres arrive in name order, so each bucket's first element is the first genre of
            // that key by name. The indexer compares against that element to choose headers.
            foreach (var c in genres)
            {
                gruppi[Genere.GetFirstNameKey(c)].Add(c);
            }
            groupsGeneri = gruppi;

        }

        public int Count
        {
            get
            {
                // The count is read from the library rather than from the sorted list, so it is
                // known before the sort completes.
                return library.Genres.Count;
            }
        }

        public int IndexOf(object value)
        {
            if (value == null)
                return -1;
            Genere c = (Genere)value;
            // Returns the position the indexer stored in this row. Any value that is not a Genere
            // throws InvalidCastException.
            return c.Index;
        }

        public object this[int index]
        {
            get
            {
                Genere obj = null;
                Genre genre;
                // This falls back to the library's unsorted order while the sorted list is absent
                // or shorter than the index. For example, index 3 read early returns
                // library.Genres[3].
                if (genres == null || genres.Count <= index)
                    genre = library.Genres[index];
                else
                    genre = genres[index];

                obj = new Genere(genre.Name, true, index);
                string key = Genere.GetFirstNameKey(obj);
                // Only the first genre in its bucket becomes a visible header with its key as
                // caption. For example, with "Blues" and "Bossa" in bucket "b", only Blues' row is
                // Visible, with the caption "b".
                if (groupsGeneri.ContainsKey(key) && groupsGeneri[key].HasItems && groupsGeneri[key].ElementAt(0) == genre)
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
