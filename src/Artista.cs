/*
 * Holds one artist row for display: name, visibility, thumbnail, caption and position. Static
 * helpers map a name to its letter group key and compare two rows by name.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;

namespace MusicLyric
{
    public class Artista
    {

        //costruttore
        public Artista(string nome, Visibility visibility, BitmapImage thumbnail, string thumbnailText, int index)
        {
            Nome = nome;
            Visibility = visibility;
            Thumbnail = thumbnail;
            ThumbnailText = thumbnailText;
            Index = index;
        }

        /// <summary>
        /// The constructor does not set IsArtist, so it stays false until a caller sets it, as the
        /// artist data source does.
        /// </summary>
        public bool IsArtist { get; set; }
        public System.Windows.Visibility Visibility { get; set; }
        public string Nome { get; set; }
        public BitmapImage Thumbnail { get; set; }
        public string ThumbnailText { get; set; }
        public int Index { get; set; }

        public static string GetFirstNameKey(Artista sData)
        {
            // The name must be non-empty. After lower-casing, any first character outside a to z
            // gives '#'. For example, "Mina" gives "m" and "883" gives "#".
            char ch = char.ToLower(sData.Nome[0]);

            if (ch < 'a' || ch > 'z')
            {
                ch = '#';
            }
            return ch.ToString();
        }

        public static string GetFirstNameKey(Microsoft.Xna.Framework.Media.Artist sData)
        {
            // This is the same rule for a library artist's Name, so a library artist and its
            // Artista row get the same key.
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
            // Both arguments must be Artista, or the cast throws InvalidCastException.
            Artista artist1 = (Artista)obj1;
            Artista artist2 = (Artista)obj2;

            int returnValue = artist1.Nome.CompareTo(artist2.Nome);
            return returnValue;
        }
    }
}
