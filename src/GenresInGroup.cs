/*
 * A list of library genres filed under one group key. The genre data source builds one of these
 * for '#' and for each letter a to z.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public class GenresInGroup : List<Genre>
    {
        public GenresInGroup(string category)
        {
            Key = category;
        }

        public string Key { get; set; }

        public bool HasItems { get { return this.Count > 0; } }
    }
}
