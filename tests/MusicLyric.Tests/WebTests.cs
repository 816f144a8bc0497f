/*
 * Runs Download and DownloadTranslate against a local HTTP server that serves lyric files from a
 * temporary folder, reached by replacing the process-wide WebRequest.DefaultWebProxy. SitoWeb is
 * the class fixture: it writes the file, starts the server on a free port, and on dispose restores
 * the earlier proxy, stops the server and deletes the folder. Each test attaches a one-shot
 * handler to a static DownloadComplete event, starts the request and blocks until the handler
 * fires. Test parallelization is disabled because tests share that static proxy and those events.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MusicLyric.Tests
{
    // Lo stand-in del sito dei testi e del traduttore, raggiunto come proxy della macchina.
    public class SitoWeb : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps separate runs from sharing files.
        /// </summary>
        readonly string cartella = Path.Combine(Path.GetTempPath(), "musiclyric-web-" + Guid.NewGuid().ToString("N"));
        readonly WebStandIns.Server server;
        /// <summary>
        /// Read before the constructor swaps the proxy, so Dispose can put the earlier one back.
        /// </summary>
        readonly IWebProxy proxyPrima = WebRequest.DefaultWebProxy;

        public SitoWeb()
        {
            Directory.CreateDirectory(Path.Combine(cartella, "Rossi", "Mare"));
            // Mixes plain <, > and & with entity forms written with a fullwidth ampersand, so the
            // test can tell which parts come back changed.
            File.WriteAllText(Path.Combine(cartella, "Rossi", "Mare", "Alba.lrc"), "[ar:Rossi]\n[00:01.00]caffè <forte> & dolce, caf＆eacute; ＆amp; te\n");
            int porta = ServerPc.PortaLibera();
            server = new WebStandIns.Server(cartella, porta);
            server.Start();
            // The second argument bypasses the proxy for local addresses, so only non-local
            // requests reach this server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + porta + "/", true);
        }

        /// <summary>
        /// Hands the caller a callback that stores the event args and signals; waits up to 30 s,
        /// failing with "nessuna risposta" on timeout, then returns what was stored.
        /// </summary>
        internal static DonwloadEventArgs Attendi(Action<Action<DonwloadEventArgs>> avvia)
        {
            DonwloadEventArgs risultato = null;
            ManualResetEvent fatto = new ManualResetEvent(false);
            avvia(e => { risultato = e; fatto.Set(); });
            Assert.True(fatto.WaitOne(30000), "nessuna risposta");
            return risultato;
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = proxyPrima;
            server.Stop();
            Directory.Delete(cartella, true);
        }
    }

    public class WebTests : IClassFixture<SitoWeb>
    {
        public WebTests(SitoWeb sito) { }

        static DonwloadEventArgs Scarica(string titolo, string artista, string album)
        {
            Download.Init();
            return SitoWeb.Attendi(fatto =>
            {
                Download.OnDownloadCompleteHandler h = null;
                // The handler unsubscribes itself before reporting, so the static event holds no
                // leftover handler that would fire again in a later test; h starts as null so the
                // lambda can refer to itself.
                h = e => { Download.DownloadComplete -= h; fatto(e); };
                Download.DownloadComplete += h;
                Download.GetDownload(titolo, artista, album);
            });
        }

        [Fact]
        public void IlTestoDalSitoArrivaDecodificato()
        {
            DonwloadEventArgs e = Scarica("Alba", "Rossi", "Mare");
            // Plain <, > and & arrive unchanged, while "＆eacute;" becomes é and "＆amp;" becomes
            // "＆".
            Assert.Equal("[ar:Rossi]\n[00:01.00]caffè <forte> & dolce, café ＆ te\n", e.Testo);
            Assert.Equal("Alba", e.Titolo);
            Assert.Equal("Rossi", e.Artista);
            Assert.Equal("Mare", e.Album);
        }

        [Fact]
        public void UnBranoCheIlSitoNonHaArrivaSenzaTesto()
        {
            DonwloadEventArgs e = Scarica("Neve", "Bianchi", "Monti");
            // Nothing exists under Bianchi/Monti, so the text is empty but the titles are echoed
            // back.
            Assert.Equal("", e.Testo);
            Assert.Equal("Neve", e.Titolo);
            Assert.Equal("Bianchi", e.Artista);
        }

        [Fact]
        public void UnSitoIrraggiungibileFinisceSenzaTestoNeTitolo()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Points at a port from ServerPc.PortaLibera where no server is started here, so the
            // download fails and both text and title come back empty; the finally restores the
            // fixture's proxy for the other tests.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ServerPc.PortaLibera() + "/", true);
            try
            {
                DonwloadEventArgs e = Scarica("Alba", "Rossi", "Mare");
                Assert.Equal("", e.Testo);
                Assert.Equal("", e.Titolo);
            }
            finally { WebRequest.DefaultWebProxy = proxy; }
        }

        [Fact]
        public void LaTraduzioneRipristinaOffsetEArtista()
        {
            DownloadTranslate.Init();
            DonwloadEventArgs e = SitoWeb.Attendi(fatto =>
            {
                DownloadTranslate.OnDownloadCompleteHandler h = null;
                h = r => { DownloadTranslate.DownloadComplete -= h; fatto(r); };
                DownloadTranslate.DownloadComplete += h;
                DownloadTranslate.GetDownload("chiave", "[ar:Rossi][offset:500][00:01.00]ciao Rossi", "Alba", "Mare", "Rossi", "en");
            });
            // Going by the expected string, each tag ends up on its own line, preceded by a
            // newline, and " (en)" is appended to the lyric line while "Rossi" in it survives.
            Assert.Equal("\n[ar:Rossi]\n[offset:500]\n[00:01.00]ciao Rossi (en)", e.Testo);
            Assert.Equal("Alba", e.Titolo);
            Assert.Equal("Rossi", e.Artista);
        }
    }
}
