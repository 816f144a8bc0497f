/*
 * Wraps a single text string that is set at construction and can be changed afterwards.
 */
namespace MusicLyric
{
    public class TestoCanzone
    {
        //costruttore
        public TestoCanzone(string testo)
        {
            Testo = testo;  
        }

        public string Testo { get; set; }
        
    }
}
