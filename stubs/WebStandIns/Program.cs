/*
 * Stand-in dei due host esterni che l'app chiama per nome: il sito dei testi (Download.cs) e il
 * servizio SOAP del traduttore (DownloadTranslate.cs). Si raggiunge come proxy HTTP (l'impostazione
 * proxy della macchina, WebRequest.DefaultWebProxy), senza toccare gli indirizzi nell'app.
 * - sito dei testi: GET /showlrc.php?title=…&artist=… risponde una pagina con una <textarea
 *   name="selectlrc"> che contiene, codificato in HTML (&, <, >, " e i caratteri 160-255; gli altri
 *   restano come sono), il .lrc del brano cercato nella cartella data (Artista/…/Titolo.lrc); per un
 *   brano che non ha, una pagina senza textarea.
 * - traduttore: l'operazione SOAP Translate. Nessun pacchetto traduce: risponde il testo ricevuto,
 *   con ogni riga marcata dalla lingua di destinazione, " (lingua)".
 * Uso: WebStandIns.exe <cartella testi> [porta, 8080]
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebStandIns
{
    public class Server
    {
        const string Traduttore = "http://api.microsofttranslator.com/V2";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly string cartella;
        readonly HttpListener listener = new HttpListener();

        public Server(string cartella, int porta)
        {
            this.cartella = Path.GetFullPath(cartella);
            listener.Prefixes.Add("http://*:" + porta + "/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("uso: WebStandIns.exe <cartella testi> [porta]");
                Environment.Exit(2);
            }
            int porta = args.Length > 1 ? int.Parse(args[1]) : 8080;
            new Server(args[0], porta).Start();
            Console.WriteLine("WebStandIns: proxy http://localhost:" + porta + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { Rispondi(ctx); }
                        catch (Exception ex) { Console.Error.WriteLine(ex.Message); ctx.Response.StatusCode = 500; }
                        finally { try { ctx.Response.Close(); } catch { } }
                    });
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Rispondi(HttpListenerContext ctx)
        {
            string pagina;
            if (ctx.Request.Url.AbsolutePath.EndsWith("/showlrc.php"))
            {
                pagina = PaginaTesto(ctx.Request.QueryString["title"] ?? "", ctx.Request.QueryString["artist"] ?? "");
                ctx.Response.ContentType = "text/html; charset=utf-8";
            }
            else if (ctx.Request.HttpMethod == "POST")
            {
                pagina = Traduci(XDocument.Load(ctx.Request.InputStream));
                ctx.Response.ContentType = "text/xml; charset=utf-8";
            }
            else
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            byte[] dati = Encoding.UTF8.GetBytes(pagina);
            ctx.Response.OutputStream.Write(dati, 0, dati.Length);
        }

        string PaginaTesto(string titolo, string artista)
        {
            string file = Directory.GetFiles(cartella, "*.lrc", SearchOption.AllDirectories).FirstOrDefault(f =>
                string.Equals(Path.GetFileNameWithoutExtension(f), titolo, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(f.Substring(cartella.Length).TrimStart(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar)[0], artista, StringComparison.OrdinalIgnoreCase));
            string corpo = file == null ? "<p>Nessun testo</p>"
                : "<form><textarea name=\"selectlrc\" rows=\"20\">" + Codifica(File.ReadAllText(file)) + "</textarea></form>";
            return "<html><head><title>" + Codifica(titolo) + "</title></head><body>" + corpo + "</body></html>";
        }

        static string Codifica(string testo)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in testo)
            {
                if (c == '&') sb.Append("&amp;");
                else if (c == '<') sb.Append("&lt;");
                else if (c == '>') sb.Append("&gt;");
                else if (c == '"') sb.Append("&quot;");
                else if (c >= 160 && c <= 255) sb.Append("&#" + (int)c + ";");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static string Traduci(XDocument richiesta)
        {
            XNamespace v2 = Traduttore;
            XElement translate = richiesta.Root.Element(Soap + "Body").Element(v2 + "Translate");
            string lingua = (string)translate.Element(v2 + "to");
            string testo = (string)translate.Element(v2 + "text") ?? "";
            string tradotto = string.Join("\n", testo.Split('\n').Select(r => r.Length == 0 ? r : r + " (" + lingua + ")"));
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XElement(Soap + "Body", new XElement(v2 + "TranslateResponse", new XElement(v2 + "TranslateResult", tradotto))))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
