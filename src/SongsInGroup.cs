/*
 * A list of library songs filed under one group key. HasItems reports whether any song has been
 * added.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public class SongsInGroup : List<Song>
    {
        public SongsInGroup(string category)
        {
            Key = category;
        }

        public string Key { get; set; }

        public bool HasItems { get { return this.Count > 0; } }
    }
}
