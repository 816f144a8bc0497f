/*
 * Holds one row for the song lists, built either from a media library Song or from loose field
 * values, and turns its thumbnail into a BitmapImage at construction. The constructors differ
 * mainly in where the thumbnail comes from: album art, a ready image, a packaged resource or a
 * caller's stream. The static helpers give the one-character key that groups rows by title, and a
 * title comparison used for ordering them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.IO;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public class SongData
    {
        public SongData(Song song, int index)
        {
            this.Album = song.Album.Name;
            this.Titolo = song.Name;
            this.Genere = song.Genre.Name;
            this.Artista = song.Artist.Name;
            // Duration is kept as fractional seconds, so a 3:30 track becomes 210.0.
            this.Durata = song.Duration.TotalSeconds;
            // Only this constructor and the last one set IndiceLibreria. The others leave it at 0.
            this.IndiceLibreria = index;
            this.IsSong = true;
            this.Song = song;
            this.ThumbnailText = "";
            this.Track = song.TrackNumber.ToString();
            // Visibility.Visible is the enum's default value, so rows from the other constructors
            // are visible too.
            this.Visibility = System.Windows.Visibility.Visible;
            if (song.Album.HasArt)
            {
                this.Thumbnail = new BitmapImage();
                try
                {
                    // The thumbnail stream is disposed once SetSource has read it. Any failure is
                    // swallowed and leaves an empty BitmapImage.
                    using (Stream miniatura = song.Album.GetThumbnail())
                        this.Thumbnail.SetSource(miniatura);
                }
                catch { }
            }
            else
            {
                // The relative URI is resolved against the application package.
                this.Thumbnail = new BitmapImage(new Uri("icons/audio.png", UriKind.Relative));
            }
        }

        public SongData(String album, String titolo, String genere, String artista, double durata,
            String pathFileLocale, String urlFile, String pathImgLocale, BitmapImage image, String track, Object song, String thumbnailText)
        {
            this.Album = album;
            this.Titolo = titolo;
            this.Genere = genere;
            this.Artista = artista;
            this.Durata = durata;
            this.PathFileLocale = pathFileLocale;
            this.UrlFile = urlFile;
            this.PathImgLocale = pathImgLocale;
            this.Thumbnail = image;
            this.ThumbnailText = thumbnailText;
            this.Track = track;
            this.Song = song;
            this.IsSong = true;
        }

        public SongData(String album, String titolo, String genere, String artista, double durata,
            String pathFileLocale, String urlFile, String pathImgLocale, Uri urlImg, String track, Object song, String thumbnailText)
        {
            this.Album = album;
            this.Titolo = titolo;
            this.Genere = genere;
            this.Artista = artista;
            this.Durata = durata;
            this.PathFileLocale = pathFileLocale;
            this.UrlFile = urlFile;
            this.PathImgLocale = pathImgLocale;
            StreamResourceInfo sri = Application.GetResourceStream(urlImg);

            this.Thumbnail = new BitmapImage();
            // The resource stream is disposed right after decoding, so the image does not depend
            // on it afterwards.
            using (sri.Stream)
                this.Thumbnail.SetSource(sri.Stream);
            this.ThumbnailText = thumbnailText;
            this.Track = track;
            this.Song = song;
            this.IsSong = true;
        }

        public SongData(String album, String titolo, String genere, String artista, double durata,
            String pathFileLocale, String urlFile, String pathImgLocale, Stream stream, String track, Object song)
        {
            this.Album = album;
            this.Titolo = titolo;
            this.Genere = genere;
            this.Artista = artista;
            this.Durata = durata;
            this.PathFileLocale = pathFileLocale;
            this.UrlFile = urlFile;
            this.PathImgLocale = pathImgLocale;
            this.Thumbnail = new BitmapImage();
            // The caller keeps ownership of the stream, since it is not disposed here.
            // ThumbnailText is not set in this constructor, so it stays null.
            this.Thumbnail.SetSource(stream);
            this.Track = track;
            this.Song = song;
            this.IsSong = true;
        }

        public SongData(String album, String titolo, String genere, String artista, double durata,
            Stream stream, String track, Object song, int indiceLibreria)
        {
            this.Album = album;
            this.Titolo = titolo;
            this.Genere = genere;
            this.Artista = artista;
            this.Durata = durata;
            // The path fields become empty strings here rather than null.
            this.PathFileLocale = "";
            this.UrlFile = "";
            this.PathImgLocale = "";
            // A null stream leaves Thumbnail null, so no image object exists for this row.
            if (stream != null)
            {
                this.Thumbnail = new BitmapImage();
                if (stream != null)
                {
                    this.Thumbnail.SetSource(stream);
                }
            }
            this.Track = track;
            this.Song = song;
            this.IndiceLibreria = indiceLibreria;
            this.IsSong = true;
        }

        public Visibility Visibility { get; set; }
        public object Song { get; set; }
        public string Track { get; set; }
        public BitmapImage Thumbnail { get; set; }
        public string ThumbnailText { get; set; }
        public string PathImgLocale { get; set; }
        public string UrlFile { get; set; }
        public string PathFileLocale { get; set; }
        public double Durata { get; set; }
        public string Artista { get; set; }
        public string Genere { get; set; }
        public string Titolo { get; set; }
        public string Album { get; set; }
        public int IndiceLibreria { get; set; }
        public bool IsSong { get; set; }

        public static string GetFirstNameKey(SongData sData)
        {
            // The key is the first title character in lower case, or "#" for anything outside a to
            // z. "Yesterday" gives "y", while "99 Red Balloons" and "Été" both give "#". An empty
            // title throws IndexOutOfRangeException.
            char firstChar = Char.ToLower(sData.Titolo[0]);
            if (firstChar < 'a' || firstChar > 'z')
                firstChar = '#';
            return "" + firstChar;
        }

        public static string GetFirstNameKey(Song sData)
        {
            // This uses the same rule as the SongData overload, applied to the library song's
            // Name.
            char firstChar = Char.ToLower(sData.Name[0]);
            if (firstChar < 'a' || firstChar > 'z')
                firstChar = '#';
            return "" + firstChar;
        }

        public static int CompareByTitle(object obj1, object obj2)
        {
            SongData sData1 = (SongData)obj1;
            SongData sData2 = (SongData)obj2;

            // This uses the culture-aware String.CompareTo and returns a negative, zero or
            // positive value. A null title on the first argument throws, and an object that is not
            // a SongData fails the cast above.
            int return_value = sData1.Titolo.CompareTo(sData2.Titolo);

            return return_value;
        }
    }
}
