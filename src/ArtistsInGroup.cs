/*
 * A list of library artists filed under one group key. The artist data source builds one of these
 * for '#' and for each letter a to z.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public class ArtistsInGroup : List<Artist>
    {
        public ArtistsInGroup(string category)
        {
            Key = category;
        }

        public string Key { get; set; }

        public bool HasItems { get { return this.Count > 0; } }
    }
}
