/*
 * A list of library albums filed under one group key. HasItems is true once at least one album has
 * been added.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public class AlbumsInGroup : List<Microsoft.Xna.Framework.Media.Album>
    {
        public AlbumsInGroup(string category)
        {
            Key = category;
        }

        public string Key { get; set; }

        public bool HasItems { get { return this.Count > 0; } }
    }
}
