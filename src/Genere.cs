/*
 * Holds one genre row for display: name, flag, position, visibility and caption. Static helpers
 * map a name to its letter group key and compare two rows by name.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;

namespace MusicLyric
{
    public class Genere
    {

        //costruttore
        public Genere(string nome, bool isGenere, int index)
        {
            Nome = nome;
            IsGenere = isGenere;
            Index = index;
        }

        public bool IsGenere { get; set; }
        public string Nome { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts at Visibility.Visible, the enum's zero
        /// value, until the genre data source indexer sets it.
        /// </summary>
        public System.Windows.Visibility Visibility { get; set; }
        public BitmapImage Thumbnail { get; set; }
        public string ThumbnailText { get; set; }
        
        public static string GetFirstNameKey(Genere sData)
        {
            // The name must be non-empty. After lower-casing, any first character outside a to z
            // gives '#'. For example, "Rock" gives "r" and "80s" gives "#".
            char ch = char.ToLower(sData.Nome[0]);

            if (ch < 'a' || ch > 'z')
            {
                ch = '#';
            }
            return ch.ToString();
        }

        public static string GetFirstNameKey(Microsoft.Xna.Framework.Media.Genre sData)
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
            // Both arguments must be Genere, or the cast throws InvalidCastException.
            Genere genre1 = (Genere)obj1;
            Genere genre2 = (Genere)obj2;

            int returnValue = genre1.Nome.CompareTo(genre2.Nome);
            return returnValue;
        }
    }
}
