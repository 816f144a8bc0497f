/*
 * Checks how TestoLrc turns LRC text into timed lines and maps a playback position, plus an extra
 * millisecond shift, to a line index, with -1 meaning no line yet or no timing. The cases cover
 * dropping metadata tags, the file's [offset:] tag, one text carrying several time tags, and text
 * with no time tags kept verbatim.
 */
using System;
using System.Linq;
using Xunit;

namespace MusicLyric.Tests
{
    public class TestoLrcTests
    {
        /// <summary>
        /// Turns seconds into a TimeSpan so positions read as plain numbers.
        /// </summary>
        static TimeSpan S(double secondi) { return TimeSpan.FromSeconds(secondi); }

        [Fact]
        public void LaRigaPerLaPosizione()
        {
            TestoLrc testo = new TestoLrc("[ti:Alba]\r\n[00:01.00]prima\r\n[00:05.50]seconda\r\n[01:02.25]terza");
            Assert.True(testo.Sincronizzato);
            Assert.Equal(new[] { "prima", "seconda", "terza" }, testo.Righe.Select(r => r.Testo));
            // A line becomes current exactly at its tag time: 0.9 s is before [00:01.00], so -1;
            // 5.49 s still gives 0, and 5.5 s switches to 1.
            Assert.Equal(-1, testo.IndiceRiga(S(0.9), 0));
            Assert.Equal(0, testo.IndiceRiga(S(1), 0));
            Assert.Equal(0, testo.IndiceRiga(S(5.49), 0));
            Assert.Equal(1, testo.IndiceRiga(S(5.5), 0));
            // [01:02.25] is 62.25 s, so minutes are folded into seconds.
            Assert.Equal(2, testo.IndiceRiga(S(62.25), 0));
        }

        [Fact]
        public void OffsetDelFileEDelSelettore()
        {
            TestoLrc testo = new TestoLrc("[offset:500]\n[00:01.00]prima\n[00:05.00]seconda");
            Assert.Equal(500, testo.Offset);
            Assert.Equal(new[] { "prima", "seconda" }, testo.Righe.Select(r => r.Testo));
            // The numbers fit both offsets being added to the position: 0.5 s + 500 ms reaches the
            // 1 s line; with -1000 ms it falls to 0 s, giving -1; 3 s + 500 + 1500 = 5 s reaches
            // "seconda"; in 34, 1.5 s - 1000 ms = 0.5 s gives -1.
            Assert.Equal(0, testo.IndiceRiga(S(0.5), 0));
            Assert.Equal(-1, testo.IndiceRiga(S(0.5), -1000));
            Assert.Equal(1, testo.IndiceRiga(S(3), 1500));
            Assert.Equal(-1, new TestoLrc("[offset:-1000]\n[00:01.00]prima").IndiceRiga(S(1.5), 0));
        }

        [Fact]
        public void PiuTagSullaStessaRiga()
        {
            TestoLrc testo = new TestoLrc("[00:10.00][00:30.00]ritornello\n[00:20.00]strofa");
            // Each time tag yields its own entry, ordered by time, so the shared text appears at
            // 10 s and again at 30 s around the 20 s line.
            Assert.Equal(new[] { "ritornello", "strofa", "ritornello" }, testo.Righe.Select(r => r.Testo));
            Assert.Equal(1, testo.IndiceRiga(S(25), 0));
            Assert.Equal(2, testo.IndiceRiga(S(31), 0));
        }

        [Fact]
        public void UnTestoSenzaTagSiMostraComE()
        {
            TestoLrc testo = new TestoLrc("prima riga\n[ar:Rossi]\nseconda riga");
            // Without time tags every line, including the [ar:] tag, is kept as written, and even
            // 100 s maps to -1.
            Assert.False(testo.Sincronizzato);
            Assert.Equal(new[] { "prima riga", "[ar:Rossi]", "seconda riga" }, testo.Righe.Select(r => r.Testo));
            Assert.Equal(-1, testo.IndiceRiga(S(100), 0));
        }
    }
}
