/*
 * Manages the settings page: the constructor fills the controls from the App properties, the check
 * boxes and the picker write changes straight back to App, and the back key copies every control
 * to App and saves it to settings.txt in isolated storage. The same page downloads lyric files
 * from the server through one shared WCF client, one request at a time. LyricsListCompleted stores
 * the list of names and starts the first GetLyricAsync. Each GetLyricCompleted writes one file
 * and, in SalvaTestoInStorage's finally block, takes the next name, until the list is empty and
 * the button is enabled again.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.ServiceModel;
using System.Windows;
using Microsoft.Phone.Controls;
using MusicLyric.JukeboxOnTheAirWS;

#endregion

namespace MusicLyric
{
    public partial class Settings
    {
        /// <summary>
        /// Copies every control value into App first, so the in-memory settings match what
        /// SaveSettings writes, and only then lets the base class navigate back.
        /// </summary>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            App.ServerIpAddress = tbxIpAddressServer.Text;
            App.UpdateLyrics = checkUpdateLyrics.IsChecked.Value;
            App.GetLyricFromWeb = checkGetLyricFromInternet.IsChecked.Value;
            App.GetLRCFromInternet = checkGetLrcOnLine.IsChecked.Value;
            App.ServerPortNumber = tbxServerPortNumber.Text;
            App.MP3ServerPortNumber = tbxMP3PortNumber.Text;
            App.Language = ((Language)pickerLanguage.SelectedItem).LangCode;
            App.GetLyricTranslation = checkTranslateLyric.IsChecked.Value;
            SaveSettings();

            base.OnBackKeyPress(e);
        }


        /// <summary>
        /// Because this path starts with '/', the URL builders append it directly after the port,
        /// with no extra separator.
        /// </summary>
        private string webServiceUrl = "/JukeboxOnTheAirWS/Service1/";
        /// <summary>
        /// Shared by the constructor and btnGetLyrics_Click; each reassigns its endpoint, while its
        /// completion handlers are subscribed once, in the constructor.
        /// </summary>
        private JunkeboxOnTheAirServiceClient client = new JunkeboxOnTheAirServiceClient();
        /// <summary>
        /// Root folder in isolated storage; every saved lyric path is prefixed with it.
        /// </summary>
        private string dirLRCName = "lrc";
        /// <summary>
        /// Queue of lyric names still to download. The name at index 0 is removed as each request
        /// starts.
        /// </summary>
        private ObservableCollection<string> elencoLRC = new ObservableCollection<string>();


        /// <summary>
        /// Name of the request now in flight. GetLyricCompleted saves under this name, so only one
        /// GetLyricAsync may be outstanding at a time.
        /// </summary>
        private string lyricFile = "";

        /// <summary>
        /// Consulted only by btnGetLyrics_Click, to block downloads in trial mode.
        /// </summary>
        private ApplicationLicense applicationLicense = new ApplicationLicense();

        public Settings()
        {
            InitializeComponent();

            // The order of this list sets picker indexes, so the lookup below and SelectedIndex
            // depend on it.
            var langs = new List<Language>();
            langs.Add(new Language { Descrizione = "阿拉伯语  ", LangCode="ar"  });
            langs.Add(new Language { Descrizione = "简体中文              ", LangCode = "zh-CN"  });
            langs.Add(new Language { Descrizione = "英语     ", LangCode = "en"  });
            langs.Add(new Language { Descrizione = "法语    ", LangCode = "fr"  });
            langs.Add(new Language { Descrizione = "德语    ", LangCode = "de"  });
            langs.Add(new Language { Descrizione = "希伯来语  ", LangCode = "he"  });
            langs.Add(new Language { Descrizione = "意大利语   ", LangCode = "it" });
            langs.Add(new Language { Descrizione = "日语      ", LangCode = "ja"  });
            langs.Add(new Language { Descrizione = "葡萄牙语      ", LangCode = "pt"  });
            langs.Add(new Language { Descrizione = "西班牙语   ", LangCode = "es"  });

            this.pickerLanguage.ItemsSource = langs;
            
            // These assignments run before PhoneApplicationPage_Loaded subscribes the TextChanged
            // handlers, so filling the text boxes here does not set App.IsSettingsChanged.
            this.checkUpdateLyrics.IsChecked = App.UpdateLyrics;
            this.checkGetLyricFromInternet.IsChecked = App.GetLyricFromWeb;
            this.checkGetLrcOnLine.IsChecked = App.GetLRCFromInternet;
            this.tbxIpAddressServer.Text = App.ServerIpAddress;
            this.tbxServerPortNumber.Text = App.ServerPortNumber;
            this.checkGetRemoteSongs.IsChecked = App.GetSongsFromServer;
            this.tbxMP3PortNumber.Text = App.MP3ServerPortNumber;

            this.checkTranslateLyric.IsChecked = App.GetLyricTranslation;

            // Finds the position of the saved code. For example, "fr" stops at index 3. An unknown
            // code runs through all 10 entries, leaves index at 10 and falls back to entry 0.
            var index = 0;
            foreach (Language l in langs)
            {
                if (l.LangCode == App.Language)
                    break;
                index++;
            }
            if (index >= this.pickerLanguage.Items.Count)
            {
                this.pickerLanguage.SelectedIndex = 0;
            }
            else
            {
                this.pickerLanguage.SelectedIndex = index;
            }

            // The picker is enabled only while translation is on. The checkTranslateLyric handlers
            // keep the same rule.
            pickerLanguage.IsEnabled = checkTranslateLyric.IsChecked.Value;

            // Example: with ServerIpAddress "host" and port "8080", the first branch gives
            // "http:\\\\host:8080/JukeboxOnTheAirWS/Service1/".
            string url;
            // controllo se url inizia con "/" (da tcp in poi)
            if (webServiceUrl != "")
            {
                if (webServiceUrl.ToCharArray()[0] == '/' || webServiceUrl.ToCharArray()[0] == '\\')
                    url = "http:\\\\" + App.ServerIpAddress + ":" + App.ServerPortNumber + webServiceUrl;
                else url = "http:\\\\" + App.ServerPortNumber + ":" + App.ServerPortNumber + "/" + this.webServiceUrl;
            }
            else url = "http:\\\\" + App.ServerPortNumber + ":" + App.ServerPortNumber + "/" + this.webServiceUrl;


            EndpointAddress endpoint = new EndpointAddress(url);
            this.client.Endpoint.Address = endpoint;
            // The binding's default size limit is 64 KB; raising it to Int32.MaxValue keeps a long
            // lyric list or a long file from being rejected.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.MaxReceivedMessageSize = System.Int32.MaxValue;
            this.client.Endpoint.Binding = binding;
            // Subscribed only here, so there is one handler per page instance, however many
            // downloads are run.
            client.LyricsListCompleted += client_LyricsListCompleted;
            client.GetLyricCompleted += client_GetLyricCompleted;
        }
        /// <summary>
        /// Holds the path segments of the file now being saved; only SalvaTestoInStorage uses it.
        /// </summary>
        private string[] dirs = new string[0];
        /// <summary>
        /// Writes one line per string under the lrc folder, then, in finally, starts the next
        /// download in the chain.
        /// </summary>
        private void SalvaTestoInStorage(ObservableCollection<string> testo, string fileName)
        {
            // Example: "Artist\\Album\\song.lrc" splits into 3 parts, so both folder levels are
            // checked below.
            dirs = fileName.Split('\\');
            try
            {
                // Returning here still runs the finally block, so a rejected name, or a request
                // that failed (no text), is skipped and the chain continues.
                if (testo == null || !IsRelativeLyricPath(fileName))
                    return;
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {

                    // A length greater than 1 means the name has at least one folder before the
                    // file name.
                    if (dirs.Length > 1 && !isoStore.DirectoryExists(dirLRCName + "/" + dirs[0]))
                    {
                        isoStore.CreateDirectory(dirLRCName + "/" + dirs[0]);
                    }
                    if (dirs.Length > 2)
                    {
                        if (!isoStore.DirectoryExists(dirLRCName + "/" + dirs[0] + "/" + dirs[1]))
                        {
                            isoStore.CreateDirectory(dirLRCName + "/" + dirs[0] + "/" + dirs[1]);
                        }
                    }



                    // FileMode.Create overwrites a file already there, so a new download replaces
                    // the old text.
                    using (var writeFile = new StreamWriter(isoStore.OpenFile(dirLRCName + "/" + fileName, FileMode.Create, FileAccess.Write)))
                    {
                        foreach (string linea in testo)
                        {

                            writeFile.WriteLine(linea);
                        }

                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after a success, an ignored write error or a rejected name, so every name
                // costs one progress step. For example, with 3 names the bar reads 1 after the
                // first request and 3 after the last; the button is enabled again only when the
                // queue is empty.
                if (elencoLRC.Count > 0)
                {
                    progressBar.Value++;
                    lyricFile = elencoLRC[0];
                    elencoLRC.RemoveAt(0);
                    this.client.GetLyricAsync(lyricFile);
                }
                else btnGetLyrics.IsEnabled = true;
            }
        }

        /// <summary>
        /// Accepts only relative names: null, empty, any colon (drive or scheme), and any ".."
        /// segment under either separator give false. "Artist\\song.lrc" gives true; "..\\x" and
        /// "C:\\x" give false.
        /// </summary>
        private static bool IsRelativeLyricPath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName.IndexOf(':') >= 0)
                return false;
            foreach (string part in fileName.Split('\\', '/'))
            {
                if (part == "..")
                    return false;
            }
            return true;
        }

        /// <summary>
        /// e.Result throws when the call failed, and the catch shows that message and goes on to the
        /// next name. On success the lines are saved under lyricFile, the name set just before this
        /// request began.
        /// </summary>
        private void client_GetLyricCompleted(object sender, GetLyricCompletedEventArgs e)
        {
            try
            {
                ObservableCollection<string> testo = e.Result;
                SalvaTestoInStorage(testo, lyricFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("歌词下载中出现异常:                       " + ex.Message);
                SalvaTestoInStorage(null, lyricFile);
            }
        }



        /// <summary>
        /// Deletes a directory tree in isolated storage, swallowing any error.
        /// </summary>
        private void DeleteDirRecursive(IsolatedStorageFile isoStore, string dirName)
        {
            try
            {
                // If subdirectories exist, it recurses into each one; otherwise it deletes the
                // files at this level.
                if (isoStore.GetDirectoryNames(dirName + "/*").Length > 0)
                    foreach (string d in isoStore.GetDirectoryNames(dirName + "/*"))
                    {
                        DeleteDirRecursive(isoStore, dirName + "/" + d);
                    }
                else
                {
                    foreach (string file in isoStore.GetFileNames(dirName + "/*"))
                    {
                        isoStore.DeleteFile(dirName + "/" + file);
                    }
                }
                // DeleteDirectory throws if the directory is not empty; the catch below turns that
                // into a silent return.
                isoStore.DeleteDirectory(dirName);
            }
            catch { }
        }

        /// <summary>
        /// Starts the download chain. The first name is taken here, and SalvaTestoInStorage takes
        /// every later one.
        /// </summary>
        void client_LyricsListCompleted(object sender, LyricsListCompletedEventArgs e)
        {
            try
            {
                elencoLRC = e.Result;
                // The maximum equals the number of names, and each request adds 1, so the bar is
                // full when the last request starts.
                progressBar.Maximum = elencoLRC.Count;
                if (elencoLRC.Count > 0)
                {
                    progressBar.Value++;
                    lyricFile = elencoLRC[0];
                    elencoLRC.RemoveAt(0);
                    this.client.GetLyricAsync(lyricFile);
                }
                else btnGetLyrics.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("服务器不可用！               " + ex.Message);
                btnGetLyrics.IsEnabled = true;
            }
        }






        /// <summary>
        /// Keeps App.UpdateLyrics in step with the check box at once, before the back key also
        /// copies it.
        /// </summary>
        private void checkUpdateLyrics_Checked(object sender, RoutedEventArgs e)
        {
            App.UpdateLyrics = true;
        }

        private void checkUpdateLyrics_Unchecked(object sender, RoutedEventArgs e)
        {
            App.UpdateLyrics = false;
        }

        /// <summary>
        /// Raised by the XAML BackKeyPress event. IsSettingsChanged is set only by typing in the
        /// three text boxes after the page loaded.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            if (App.IsSettingsChanged)
            {
                MessageBox.Show("请重新启动软件。                   ");
            }
            App.IsBack = true;
        }

        /// <summary>
        /// Starts a bulk download using the address and port typed now, not the values read when
        /// the page was built.
        /// </summary>
        private void btnGetLyrics_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (applicationLicense.IsInTrialMode)
                {
                    MessageBox.Show("Not allowed in Trial mode");
                    return;
                }
                progressBar.Value = 0;
                // Copied to App first, so the URL below is built from the text boxes.
                App.ServerIpAddress = tbxIpAddressServer.Text;
                App.ServerPortNumber = tbxServerPortNumber.Text;
                
                string url;
                // controllo se url inizia con "/" (da tcp in poi)
                if (webServiceUrl != "")
                {
                    if (webServiceUrl.ToCharArray()[0] == '/' || webServiceUrl.ToCharArray()[0] == '\\')
                        url = "http:\\\\" + App.ServerIpAddress + ":" + App.ServerPortNumber + webServiceUrl;
                    else url = "http:\\\\" + App.ServerIpAddress + ":" + App.ServerPortNumber + "/" + this.webServiceUrl;
                }
                else url = "http:\\\\" + App.ServerIpAddress + ":" + App.ServerPortNumber + "/" + this.webServiceUrl;

                EndpointAddress endpoint = new EndpointAddress(url);
                this.client.Endpoint.Address = endpoint;
                var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
                binding.MaxReceivedMessageSize = System.Int32.MaxValue;
                this.client.Endpoint.Binding = binding;
                client.LyricsListAsync();
                // Disabled until the chain ends, because a second run would overwrite lyricFile
                // and elencoLRC while requests are in flight.
                btnGetLyrics.IsEnabled = false;
            }
            catch (Exception)
            {
                btnGetLyrics.IsEnabled = true;
            }
        }

        /// <summary>
        /// Reads IsChecked rather than a constant; the Checked and Unchecked handlers share this
        /// code.
        /// </summary>
        private void checkGetLyricFromInternet_Checked(object sender, RoutedEventArgs e)
        {

            App.GetLyricFromWeb = checkGetLyricFromInternet.IsChecked.Value;
        }

        private void checkGetLyricFromInternet_Unchecked(object sender, RoutedEventArgs e)
        {

            App.GetLyricFromWeb = checkGetLyricFromInternet.IsChecked.Value;
        }

        /// <summary>
        /// Writes every setting as a "key= value" line from the controls, replacing the whole
        /// settings.txt. Any error is shown in a message box, not thrown.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {

                    using (var writeFile = new StreamWriter(isoStore.OpenFile("settings.txt", FileMode.Create, FileAccess.Write)))
                    {
                        writeFile.WriteLine("bGetLyricFromInternet= " + this.checkGetLyricFromInternet.IsChecked.Value.ToString());
                        writeFile.WriteLine("bGetLRCFromInternet= " + this.checkGetLrcOnLine.IsChecked.Value.ToString());
                        writeFile.WriteLine("ipRemoto= " + this.tbxIpAddressServer.Text);
                        writeFile.WriteLine("portNumber= " + this.tbxServerPortNumber.Text);
                        writeFile.WriteLine("bUpdateLyrics= " + this.checkUpdateLyrics.IsChecked.Value.ToString());
                        writeFile.WriteLine("bGetSongsFromServer= " + this.checkGetRemoteSongs.IsChecked.Value.ToString());
                        writeFile.WriteLine("MP3portServerNumber= " + this.tbxMP3PortNumber.Text);
                        writeFile.WriteLine("bGetLRCTranslation= " + this.checkTranslateLyric.IsChecked.Value.ToString());
                        // Saves the code of the selected language, not its description.
                        writeFile.WriteLine("strTranslateLanguage= " + ((Language)pickerLanguage.SelectedItem).LangCode);
                    }
                }
            }
            catch (Exception ex)
            { MessageBox.Show("保存设置错误:              " + ex.Message); }
        }

        /// <summary>
        /// These handlers alone keep App.GetSongsFromServer in step; OnBackKeyPress does not copy
        /// this box.
        /// </summary>
        private void checkGetRemoteSongs_Unchecked(object sender, RoutedEventArgs e)
        {
            App.GetSongsFromServer = checkGetRemoteSongs.IsChecked.Value;
        }

        private void checkGetRemoteSongs_Checked(object sender, RoutedEventArgs e)
        {
            App.GetSongsFromServer = checkGetRemoteSongs.IsChecked.Value;
        }

        /// <summary>
        /// One handler serves all three text boxes; any edit marks the settings as changed.
        /// </summary>
        private void tbxIpAddressServer_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            App.IsSettingsChanged = true;
        }

        /// <summary>
        /// Clears the flag and only then subscribes, so the flag tracks only edits the user makes
        /// on this page.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            App.IsSettingsChanged = false;
            this.tbxIpAddressServer.TextChanged += new System.Windows.Controls.TextChangedEventHandler(tbxIpAddressServer_TextChanged); 
            this.tbxServerPortNumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(tbxIpAddressServer_TextChanged);
            this.tbxMP3PortNumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(tbxIpAddressServer_TextChanged);
        }

        private void checkGetLrcOnLine_Checked(object sender, RoutedEventArgs e)
        {

            App.GetLRCFromInternet = checkGetLrcOnLine.IsChecked.Value;
        }

        private void checkGetLrcOnLine_Unchecked(object sender, RoutedEventArgs e)
        {

            App.GetLRCFromInternet = checkGetLrcOnLine.IsChecked.Value;
        }



        /// <summary>
        /// Writes the picked code to App at once, as OnBackKeyPress does again later.
        /// </summary>
        private void pickerLanguage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            App.Language = ((Language)pickerLanguage.SelectedItem).LangCode;
        }

        /// <summary>
        /// Turning translation on enables the language picker; Unchecked disables it again.
        /// </summary>
        private void checkTranslateLyric_Checked(object sender, RoutedEventArgs e)
        {
            this.pickerLanguage.IsEnabled = checkTranslateLyric.IsChecked.Value;
            App.GetLyricTranslation = checkTranslateLyric.IsChecked.Value;
        }

        private void checkTranslateLyric_Unchecked(object sender, RoutedEventArgs e)
        {
            this.pickerLanguage.IsEnabled = checkTranslateLyric.IsChecked.Value;
            App.GetLyricTranslation = checkTranslateLyric.IsChecked.Value;
        }

        /// <summary>
        /// Tapping the label toggles the check box, which raises Checked or Unchecked and so
        /// updates the picker and App.
        /// </summary>
        private void textBlock4_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            checkTranslateLyric.IsChecked = !checkTranslateLyric.IsChecked.Value;
        }
    }
}
