/*
 * Defines six modes whose implicit values run from BRANI = 0 to SHUFFLE = 5.
 */
namespace MusicLyric
{
    public enum MODE
    {
        BRANI,
        ALBUM,
        GENERE,
        ARTISTI,
        FROM_START_PAGE,
        SHUFFLE
    }
}
