/*
 * La regola del testo LRC, senza tipi Silverlight (la usano LyricPage e RemotePlayer): le righe con
 * i tag di tempo [mm:ss.xx] (anche più d'uno sulla stessa riga) diventano righe in ordine di tempo,
 * [offset:N] (ms) sposta tutto il testo, come l'offset scelto dal selettore; un testo senza tag di
 * tempo si mostra com'è, riga per riga.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MusicLyric
{
    class TestoLrc
    {
        static readonly Regex tagTempo = new Regex(@"^\[(\d+):(\d+(?:\.\d+)?)\]");
        static readonly Regex tagOffset = new Regex(@"^\[offset:\s*([+-]?\d+)\s*\]", RegexOptions.IgnoreCase);

        private List<TimeSpan> tempi = new List<TimeSpan>();

        public TestoLrc(string testo)
        {
            Righe = new List<TestoCanzone>();
            List<KeyValuePair<TimeSpan, string>> sincronizzate = new List<KeyValuePair<TimeSpan, string>>();
            string[] linee = (testo ?? "").Replace("\r", "").Split('\n');
            foreach (string linea in linee)
            {
                Match offset = tagOffset.Match(linea.Trim());
                if (offset.Success)
                {
                    Offset = int.Parse(offset.Groups[1].Value, CultureInfo.InvariantCulture);
                    continue;
                }
                // i tag di tempo in testa alla riga, uno dopo l'altro
                string resto = linea.Trim();
                List<TimeSpan> tempiRiga = new List<TimeSpan>();
                for (Match m = tagTempo.Match(resto); m.Success; m = tagTempo.Match(resto))
                {
                    tempiRiga.Add(TimeSpan.FromMinutes(int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                        + TimeSpan.FromSeconds(double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)));
                    resto = resto.Substring(m.Length);
                }
                foreach (TimeSpan t in tempiRiga)
                    sincronizzate.Add(new KeyValuePair<TimeSpan, string>(t, resto.Trim()));
            }

            if (sincronizzate.Count == 0)
            {
                foreach (string linea in linee)
                    Righe.Add(new TestoCanzone(linea));
                return;
            }
            // in ordine di tempo; a parità di tempo, nell'ordine del file
            foreach (KeyValuePair<TimeSpan, string> riga in sincronizzate.OrderBy(r => r.Key))
            {
                tempi.Add(riga.Key);
                Righe.Add(new TestoCanzone(riga.Value));
            }
        }

        // le righe da mostrare
        public List<TestoCanzone> Righe { get; private set; }

        // [offset:N] del file, in millisecondi
        public int Offset { get; private set; }

        public bool Sincronizzato
        {
            get { return tempi.Count > 0; }
        }

        // La riga da evidenziare alla posizione data, con l'offset del selettore (ms): -1 prima della
        // prima riga o in un testo senza tag di tempo.
        public int IndiceRiga(TimeSpan posizione, int offsetSelettore)
        {
            TimeSpan effettiva = posizione + TimeSpan.FromMilliseconds(Offset + offsetSelettore);
            int indice = -1;
            for (int i = 0; i < tempi.Count && tempi[i] <= effettiva; i++)
                indice = i;
            return indice;
        }
    }
}
