/*
 * Stand-in del server PC "JukeboxOnTheAirWS" (il vero server non si può avere): risponde in SOAP 1.1
 * su HTTP a /JukeboxOnTheAirWS/Service1/ con le otto operazioni del contratto del client
 * (src/JukeboxOnTheAirWS/), su una cartella di musica data sulla riga di comando, e sulla porta MP3
 * trasmette alla radice (GET /) il brano scelto con PlayFile.
 * Uso: JukeboxServer.exe <cartella musica> [porta servizio, 8001] [porta MP3, 8000]
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using MusicLyric.JukeboxOnTheAirWS;

namespace JukeboxServer
{
    public class Server
    {
        public const string ServicePath = "/JukeboxOnTheAirWS/Service1/";
        public const string ZipEntryName = "ListaBrani.xml";
        const string Tempuri = "http://tempuri.org/";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly string cartella;
        readonly HttpListener servizio = new HttpListener();
        readonly HttpListener mp3 = new HttpListener();
        List<string> fileBrani = new List<string>();
        List<INFO> brani = new List<INFO>();
        string branoInOnda;

        public Server(string cartella, int porta, int portaMP3)
        {
            this.cartella = Path.GetFullPath(cartella);
            servizio.Prefixes.Add("http://*:" + porta + ServicePath);
            mp3.Prefixes.Add("http://*:" + portaMP3 + "/");
            AggiornaLista();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("uso: JukeboxServer.exe <cartella musica> [porta servizio] [porta MP3]");
                Environment.Exit(2);
            }
            int porta = args.Length > 1 ? int.Parse(args[1]) : 8001;
            int portaMP3 = args.Length > 2 ? int.Parse(args[2]) : 8000;
            Server server = new Server(args[0], porta, portaMP3);
            server.Start();
            Console.WriteLine("JukeboxServer: " + server.brani.Count + " brani, servizio http://localhost:" + porta + ServicePath + ", MP3 sulla porta " + portaMP3);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            servizio.Start();
            mp3.Start();
            new Thread(() => Ascolta(servizio, RispondiSoap)) { IsBackground = true }.Start();
            new Thread(() => Ascolta(mp3, RispondiMP3)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            servizio.Close();
            mp3.Close();
        }

        static void Ascolta(HttpListener listener, Action<HttpListenerContext> risposta)
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { risposta(ctx); }
                    catch (Exception ex) { Console.Error.WriteLine(ex.Message); }
                    finally { try { ctx.Response.Close(); } catch { } }
                });
            }
        }

        // Legge i brani (*.mp3) della cartella: i tag dove TagLib li legge, altrimenti Artista/Album/Titolo.mp3.
        void AggiornaLista()
        {
            List<string> files = Directory.GetFiles(cartella, "*.mp3", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            List<INFO> elenco = new List<INFO>();
            foreach (string file in files)
            {
                string album = Path.GetFileName(Path.GetDirectoryName(file));
                string artista = Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(file)));
                INFO info = new INFO { titolo = Path.GetFileNameWithoutExtension(file), album = album, artista = artista, genere = "", track = "0", indiceLibreria = elenco.Count };
                try
                {
                    using (TagLib.File tag = TagLib.File.Create(file))
                    {
                        if (!string.IsNullOrEmpty(tag.Tag.Title)) info.titolo = tag.Tag.Title;
                        if (!string.IsNullOrEmpty(tag.Tag.Album)) info.album = tag.Tag.Album;
                        if (!string.IsNullOrEmpty(tag.Tag.FirstPerformer)) info.artista = tag.Tag.FirstPerformer;
                        if (!string.IsNullOrEmpty(tag.Tag.FirstGenre)) info.genere = tag.Tag.FirstGenre;
                        info.track = tag.Tag.Track.ToString();
                        info.durata = tag.Properties.Duration.TotalSeconds;
                    }
                }
                catch { }
                elenco.Add(info);
            }
            lock (this)
            {
                fileBrani = files;
                brani = elenco;
            }
        }

        // Percorsi dei file .lrc relativi alla cartella, con '\' come li salvano le Impostazioni.
        List<string> ElencoTesti()
        {
            return Directory.GetFiles(cartella, "*.lrc", SearchOption.AllDirectories)
                .Select(f => f.Substring(cartella.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '\\'))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
        }

        INFO ConTesto(int indice)
        {
            INFO b = brani[indice];
            string lrc = Path.ChangeExtension(fileBrani[indice], ".lrc");
            return new INFO { titolo = b.titolo, album = b.album, artista = b.artista, genere = b.genere, track = b.track, durata = b.durata, indiceLibreria = b.indiceLibreria, testo = File.Exists(lrc) ? File.ReadAllText(lrc) : null };
        }

        static bool Uguale(string a, string b)
        {
            return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        }

        void RispondiSoap(HttpListenerContext ctx)
        {
            XElement richiesta = XDocument.Load(ctx.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
            string op = richiesta.Name.LocalName;
            Func<string, string> arg = nome => (string)richiesta.Element(XName.Get(nome, Tempuri));
            object risultato;
            Type tipo;
            switch (op)
            {
                case "GetLyric":
                    string nome = arg("titolo");
                    string trovato = ElencoTesti().FirstOrDefault(f => Uguale(f, nome));
                    tipo = typeof(ObservableCollection<string>);
                    risultato = trovato == null ? null : new ObservableCollection<string>(File.ReadAllLines(Path.Combine(cartella, trovato.Replace('\\', Path.DirectorySeparatorChar))));
                    break;
                case "GetLyricFullPath":
                    int i = brani.FindIndex(b => Uguale(b.artista, arg("autore")) && Uguale(b.album, arg("album")) && Uguale(b.titolo, arg("titolo")));
                    tipo = typeof(INFO);
                    risultato = i < 0 ? null : ConTesto(i);
                    break;
                case "GetListaBrani":
                    tipo = typeof(ObservableCollection<INFO>);
                    risultato = new ObservableCollection<INFO>(brani);
                    break;
                case "UpdatePlayList":
                    AggiornaLista();
                    tipo = null;
                    risultato = null;
                    break;
                case "PlayFile":
                    int indice = int.Parse(arg("indice"));
                    branoInOnda = fileBrani[indice];
                    tipo = typeof(INFO);
                    risultato = ConTesto(indice);
                    break;
                case "GetServerInfo":
                    tipo = typeof(ServerInfo);
                    risultato = new ServerInfo();
                    break;
                case "LyricsList":
                    tipo = typeof(ObservableCollection<string>);
                    risultato = new ObservableCollection<string>(ElencoTesti());
                    break;
                case "GetZipFile":
                    tipo = typeof(byte[]);
                    risultato = ZipLista(brani);
                    break;
                default:
                    ctx.Response.StatusCode = 400;
                    return;
            }

            ctx.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter w = XmlWriter.Create(ctx.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("s", "Envelope", Soap.NamespaceName);
                w.WriteStartElement("s", "Body", Soap.NamespaceName);
                w.WriteStartElement(op + "Response", Tempuri);
                if (tipo != null)
                    new DataContractSerializer(tipo, op + "Result", Tempuri).WriteObject(w, risultato);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        // Lo zip dell'elenco: una voce, ListaBrani.xml, con l'elenco serializzato da DataContractSerializer.
        public static byte[] ZipLista(List<INFO> elenco)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (Stream voce = zip.CreateEntry(ZipEntryName).Open())
                    new DataContractSerializer(typeof(ObservableCollection<INFO>)).WriteObject(voce, new ObservableCollection<INFO>(elenco));
                return ms.ToArray();
            }
        }

        void RispondiMP3(HttpListenerContext ctx)
        {
            string file = branoInOnda;
            if (file == null || ctx.Request.Url.AbsolutePath != "/")
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            byte[] dati = File.ReadAllBytes(file);
            ctx.Response.ContentType = "audio/mpeg";
            ctx.Response.ContentLength64 = dati.Length;
            ctx.Response.OutputStream.Write(dati, 0, dati.Length);
        }
    }
}
