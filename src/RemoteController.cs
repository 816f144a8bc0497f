/*
 * Exposes a collection of INFO records as an IList of SongData items for binding, marking the
 * first song of each initial-letter group with visible key text. The constructor resets the shared
 * static song list and groups, keeps the INFO collection, and starts a background thread. That
 * thread converts every record and sorts the results into 27 groups, then publishes both. Until
 * publication, the indexer builds items on demand from the INFO records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Xna.Framework.Media;
using MusicLyric.JukeboxOnTheAirWS;

namespace MusicLyric
{
    /// <summary>
    /// Count and the indexer read from the INFO collection or the cached songs; Dispose only
    /// records that it was called.
    /// </summary>
    public class VirtualizedDataSourceRemote : IList,IDisposable
    {
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
        /// <summary>
        /// Static and shared by every instance, so each new instance replaces both. The album
        /// page's Play_Click looks up App.RemoteSong in this list.
        /// </summary>
        public static volatile List<SongData> songs = new List<SongData>();
        private ObservableCollection<INFO> elInfo = new ObservableCollection<INFO>();
        public static volatile Dictionary<string, RemoteSongsInGroup> groups = new Dictionary<string, RemoteSongsInGroup>();
        /// <summary>
        /// Group keys are '#' plus the 26 letters, 27 in all. GetFirstNameKey must return one of
        /// these, or the group lookup in SongByTitle throws.
        /// </summary>
        private static readonly string Groups = "#abcdefghijklmnopqrstuvwxyz";

        public VirtualizedDataSourceRemote(ObservableCollection<INFO> elenco)
        {
            songs = new List<SongData>();
            groups = new Dictionary<string, RemoteSongsInGroup>();
            elInfo = elenco;
            Thread _thread = new Thread(new ThreadStart(SongByTitle));
            _thread.Start();
        }

        /// <summary>
        /// Runs on the background thread started by the constructor. Each song is appended to its
        /// group in input order, so a group's first element is the earliest song with that key.
        /// </summary>
        public void SongByTitle()
        {
            // elenco e gruppi si preparano a parte e si pubblicano interi: chi li legge non li vede a metà
            var brani = new List<SongData>();
            var gruppi = new Dictionary<string, RemoteSongsInGroup>();
            foreach (var @char in Groups)
            {
                gruppi[@char.ToString()] = new RemoteSongsInGroup(@char.ToString());
            }

            foreach (INFO item in elInfo)
            {
                brani.Add(new SongData(item.album, item.titolo, item.genere, item.artista, item.durata, null, item.track, null,item.indiceLibreria));
            }

            foreach (SongData song in brani)
            {
                gruppi[SongData.GetFirstNameKey(song)].Add(song);
            }
            // groups is published before songs, so once the indexer sees the new songs list, the
            // matching groups are already in place.
            groups = gruppi;
            songs = brani;
        }

        public int Count
        {
            get
            {
                // Taken from the INFO collection, so the count is correct before the background
                // thread finishes.
                return elInfo.Count;
            }
        }

        /// <summary>
        /// Returns the song's stored library index rather than searching the list; null gives -1.
        /// </summary>
        public int IndexOf(object value)
        {
            if (value == null)
            {
                return -1;
            }
            SongData sd = (SongData)value;
            return sd.IndiceLibreria;
        }

        public object this[int index]
        {
            get
            {

                SongData result = null;
                // While songs is unpublished or shorter than index, a fresh SongData is built from
                // the INFO record. Example: with 10 cached songs, index 12 is built from
                // elInfo[12].
                if (songs == null || songs.Count <= index)
                {
                    INFO i = elInfo[index];
                    result = new SongData(i.album, i.titolo, i.genere, i.artista, i.durata, null, i.track, null,i.indiceLibreria);
                }
                else
                {
                    result = songs.ElementAt(index);
                }
                // Only the first song of its group is made visible, with ThumbnailText set to the
                // group key. Every other item is collapsed, as is every item while groups is still
                // the empty dictionary from the constructor.
                string indice = SongData.GetFirstNameKey(result);
                if (groups.ContainsKey(indice) && groups[indice].HasItems && groups[indice].ElementAt(0) == result)
                {
                    result.Visibility = Visibility.Visible;
                    result.ThumbnailText = indice;
                }
                else
                {
                    result.Visibility = Visibility.Collapsed;
                }
                return result;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        private string DumpCache()
        {
            return "";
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

    /// <summary>
    /// Songs under one group key; HasItems lets the indexer confirm a first element exists before
    /// reading it.
    /// </summary>
    public class RemoteSongsInGroup : List<SongData>
    {
        public RemoteSongsInGroup(string category)
        {
            Key = category;
        }

        public string Key
        {
            get;
            set;
        }

        public bool HasItems
        {
            get { return this.Count > 0; }
        }
    }
}
