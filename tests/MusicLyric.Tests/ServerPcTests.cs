extern alias stub;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using MusicLyric.JukeboxOnTheAirWS;
using Xunit;

namespace MusicLyric.Tests
{
    // Una cartella di musica con due brani (uno con il suo .lrc) e lo stand-in del server PC su di essa.
    public class ServerPc : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps concurrent runs from sharing a folder.
        /// </summary>
        public readonly string Cartella = Path.Combine(Path.GetTempPath(), "musiclyric-" + Guid.NewGuid().ToString("N"));
        public readonly int Porta = PortaLibera(), PortaMP3 = PortaLibera();
        /// <summary>
        /// GetLyric returns this split into lines, while INFO.testo carries it whole; the tests
        /// check both forms.
        /// </summary>
        public const string Lrc = "[ti:Alba]\n[00:01.00]prima riga\n[00:05.50]seconda riga";
        readonly stub::JukeboxServer.Server server;

        public ServerPc()
        {
            Directory.CreateDirectory(Path.Combine(Cartella, "Rossi", "Mare"));
            File.WriteAllBytes(Path.Combine(Cartella, "Rossi", "Mare", "Alba.mp3"), new byte[] { 1, 2, 3, 4 });
            File.WriteAllText(Path.Combine(Cartella, "Rossi", "Mare", "Alba.lrc"), Lrc);
            Directory.CreateDirectory(Path.Combine(Cartella, "Bianchi", "Monti"));
            // No .lrc beside Neve, for the null-text case.
            File.WriteAllBytes(Path.Combine(Cartella, "Bianchi", "Monti", "Neve.mp3"), new byte[] { 9, 8, 7 });
            // The constructor already scans the folder, and Start begins listening before any test
            // runs.
            server = new stub::JukeboxServer.Server(Cartella, Porta, PortaMP3);
            server.Start();
        }

        public static int PortaLibera()
        {
            // Port 0 makes the OS choose a free port, which is read back and released.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        // Il client come lo preparano MainPage e Settings: costruttore di default, poi endpoint e binding.
        public static JunkeboxOnTheAirServiceClient Client(int porta)
        {
            JunkeboxOnTheAirServiceClient client = new JunkeboxOnTheAirServiceClient();
            client.Endpoint.Address = new EndpointAddress("http://127.0.0.1:" + porta + "/JukeboxOnTheAirWS/Service1/");
            // TransportCredentialOnly sends SOAP over plain http; the large message size allows
            // the zip and the full list.
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            client.Endpoint.Binding = binding;
            return client;
        }

        // Avvia una chiamata asincrona e attende il suo evento completed.
        public static T Attendi<T>(Action<EventHandler<T>> iscrivi, Action avvia) where T : AsyncCompletedEventArgs
        {
            // Each call adds a new handler, and the first completed event sets the result.
            T risultato = null;
            ManualResetEvent fatto = new ManualResetEvent(false);
            iscrivi((s, e) => { risultato = e; fatto.Set(); });
            // With no context, the client raises completed on a pool thread instead of posting it
            // to a context the blocked test thread would have to pump.
            SynchronizationContext.SetSynchronizationContext(null);
            avvia();
            // Fails the test with "nessuna risposta" after 30 seconds instead of hanging.
            Assert.True(fatto.WaitOne(30000), "nessuna risposta");
            return risultato;
        }

        public void Dispose()
        {
            // Closing the listeners makes their GetContext loops exit.
            server.Stop();
            Directory.Delete(Cartella, true);
        }
    }

    public class ServerPcTests : IClassFixture<ServerPc>
    {
        readonly ServerPc pc;
        readonly JunkeboxOnTheAirServiceClient client;

        public ServerPcTests(ServerPc pc)
        {
            this.pc = pc;
            client = ServerPc.Client(pc.Porta);
        }

        [Fact]
        public void ScaricaOgniTestoComeLeImpostazioni()
        {
            // La catena di Settings: LyricsList, poi un GetLyric alla volta per ogni nome.
            Dictionary<string, ObservableCollection<string>> scaricati = new Dictionary<string, ObservableCollection<string>>();
            ObservableCollection<string> elenco = ServerPc.Attendi<LyricsListCompletedEventArgs>(h => client.LyricsListCompleted += h, () => client.LyricsListAsync()).Result;
            Assert.Equal(new[] { "Rossi\\Mare\\Alba.lrc" }, elenco);
            foreach (string nome in elenco)
                scaricati[nome] = ServerPc.Attendi<GetLyricCompletedEventArgs>(h => client.GetLyricCompleted += h, () => client.GetLyricAsync(nome)).Result;
            // Compared line by line against the split LRC.
            Assert.Equal(ServerPc.Lrc.Split('\n'), scaricati["Rossi\\Mare\\Alba.lrc"]);
        }

        [Fact]
        public void ElencoBraniDalloZipEDaGetListaBrani()
        {
            // The zip's single entry ListaBrani.xml holds the list serialized by
            // DataContractSerializer.
            byte[] zip = ServerPc.Attendi<GetZipFileCompletedEventArgs>(h => client.GetZipFileCompleted += h, () => client.GetZipFileAsync()).Result;
            ObservableCollection<INFO> dalloZip;
            using (ZipArchive archivio = new ZipArchive(new MemoryStream(zip)))
            using (Stream voce = archivio.GetEntry("ListaBrani.xml").Open())
                dalloZip = (ObservableCollection<INFO>)new DataContractSerializer(typeof(ObservableCollection<INFO>)).ReadObject(voce);
            ObservableCollection<INFO> lista = ServerPc.Attendi<GetListaBraniCompletedEventArgs>(h => client.GetListaBraniCompleted += h, () => client.GetListaBraniAsync()).Result;

            foreach (ObservableCollection<INFO> brani in new[] { dalloZip, lista })
            {
                // The order follows the case-insensitive sort of full paths, so Bianchi/Monti/Neve
                // comes before Rossi/Mare/Alba and gets indiceLibreria 0.
                Assert.Equal(new[] { "Neve", "Alba" }, brani.Select(b => b.titolo));
                Assert.Equal(new[] { "Bianchi", "Rossi" }, brani.Select(b => b.artista));
                Assert.Equal(new[] { "Monti", "Mare" }, brani.Select(b => b.album));
                Assert.Equal(new[] { 0, 1 }, brani.Select(b => b.indiceLibreria));
            }
        }

        [Fact]
        public void PlayFilePoiLaPortaMP3DaIlBrano()
        {
            // Index 1 is Alba by that sort; once PlayFile returns, the MP3 port root serves
            // exactly its four bytes.
            INFO info = ServerPc.Attendi<PlayFileCompletedEventArgs>(h => client.PlayFileCompleted += h, () => client.PlayFileAsync(1)).Result;
            Assert.Equal("Alba", info.titolo);
            Assert.Equal(ServerPc.Lrc, info.testo);
            byte[] mp3 = new WebClient().DownloadData("http://127.0.0.1:" + pc.PortaMP3 + "/");
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, mp3);
        }

        [Fact]
        public void GetLyricFullPathDaIlBranoConIlTesto()
        {
            INFO info = ServerPc.Attendi<GetLyricFullPathCompletedEventArgs>(h => client.GetLyricFullPathCompleted += h, () => client.GetLyricFullPathAsync("rossi", "MARE", "alba")).Result;
            Assert.Equal("Alba", info.titolo);
            Assert.Equal(ServerPc.Lrc, info.testo);
            INFO senzaTesto = ServerPc.Attendi<GetLyricFullPathCompletedEventArgs>(h => client.GetLyricFullPathCompleted += h, () => client.GetLyricFullPathAsync("Bianchi", "Monti", "Neve")).Result;
            // The song is found, but with no .lrc its testo is null.
            Assert.Null(senzaTesto.testo);
        }

        [Fact]
        public void ServerSpentoArrivaComeErrore()
        {
            // Nothing listens on a freshly freed port, so the call fails to connect.
            JunkeboxOnTheAirServiceClient spento = ServerPc.Client(ServerPc.PortaLibera());
            LyricsListCompletedEventArgs e = ServerPc.Attendi<LyricsListCompletedEventArgs>(h => spento.LyricsListCompleted += h, () => spento.LyricsListAsync());
            Assert.NotNull(e.Error);
            // Result rethrows the stored error instead of returning a value.
            Assert.ThrowsAny<Exception>(() => e.Result);
        }
    }
}
