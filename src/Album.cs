/*
 * Holds one album row for display: title, artist, thumbnail, a flag, a caption and a position.
 * Static helpers map a title to its letter group key and compare two rows by title.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;

namespace MusicLyric
{
    public class Album
    {

        //costruttore
        public Album(string nome, string artista, BitmapImage thumbnail, bool isAlbum, string thumbnailText, int index)
        {
            this.Titolo = nome;
            this.Artista = artista;
            this.Thumbnail = thumbnail;
            this.IsAlbum = isAlbum;
            this.ThumbnailText = thumbnailText;
            // The thumbnail size is not a parameter, so every album built here starts at 170.
            this.ThumbnailSize = 170;
            Index = index;
        }

        public static string GetFirstNameKey(Album sData)
        {
            // Lower-cases the first character and sends anything outside a to z to '#'. For
            // example, "Zucchero" gives "z", while "1999" and "Èlite" give "#". The title must be
            // non-empty, because index 0 is read directly.
            char ch = char.ToLower(sData.Titolo[0]);

            if (ch < 'a' || ch > 'z')
            {
                ch = '#';
            }
            return ch.ToString();
        }

        /// <summary>
        /// This applies the same rule to a library album's Name, so both kinds of album fall into
        /// the same 27 keys.
        /// </summary>
        public static string GetFirstNameKey(Microsoft.Xna.Framework.Media.Album sData)
        {
            char ch = char.ToLower(sData.Name[0]);

            if (ch < 'a' || ch > 'z')
            {
                ch = '#';
            }
            return ch.ToString();
        }

        // questo metodo svolge il sorting 
        public static int CompareByTitle(object obj1, object obj2)
        {
            // Both arguments must be Album, or the cast throws InvalidCastException. The order
            // follows string.CompareTo, which is culture-sensitive.
            Album album1 = (Album)obj1;
            Album album2 = (Album)obj2;

            int returnValue = album1.Titolo.CompareTo(album2.Titolo);
            return returnValue;
        }

        public Visibility Visibility { get; set; }
        public int Index { get; set; }
        public int ThumbnailSize { get; set; }
        public bool IsAlbum { get; set; }
        public String Titolo { get; set; }
        public String Artista { get; set; }
        public BitmapImage Thumbnail { get; set; }
        public String ThumbnailText { get; set; }
    }
}
