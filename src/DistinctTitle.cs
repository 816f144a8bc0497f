/*
 * Treats two SongData records as equal when their Album values are equal, and hashes by Album to
 * match, so each album counts once.
 */
using MusicLyric.JukeboxOnTheAirWS;
using System;
using System.Collections.Generic;

namespace MusicLyric
{
    public class DistinctTitle :IEqualityComparer<SongData>
    {
        public bool Equals(SongData x, SongData y)
        {
           
            return x.Album.Equals(y.Album);
        }

        public int GetHashCode(SongData obj)
        {
          
            return obj.Album.GetHashCode();
        }
    }
}
