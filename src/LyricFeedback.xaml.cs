/*
 * Lets the listener report a problem with the current lyrics. On arrival the page fills a picker
 * with five reasons, shows the playing song's title, artist and album, and reads the lyric and
 * track ids from the navigation query. Pressing send builds a request URL from those ids and the
 * chosen reason's Value, then starts an asynchronous GET without handling its reply. Any exception
 * in either step is swallowed, so the page simply stays as it was.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Media;

namespace MusicLyric
{
    public partial class LyricFeedback : PhoneApplicationPage
    {
        /// <summary>
        /// Set from the query string in OnNavigatedTo and read by btnSend_Click when it builds the
        /// URL.
        /// </summary>
        string lyrics_id = "", track_id = "", restartMP = "";
        public LyricFeedback()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            try
            {
                List<Feedback> feedbackList = new List<Feedback>();
                // Value is the code placed in the request; ShortDescription shows in the closed
                // picker and Descrizione beneath it in full mode.
                feedbackList.Add(new Feedback { Descrizione = "显示的歌词不是我选择的歌手的。                                        ", ShortDescription = "歌词不对应            ", Value = "wrong_attribution" });
                feedbackList.Add(new Feedback { Descrizione = "某些部分显示不全或显示乱码。                                                         ", ShortDescription = "显示错误          ", Value = "bad_characters" });
                feedbackList.Add(new Feedback { Descrizione = "每一句歌词都太长了！                          ", ShortDescription = "歌词太长          ", Value = "lines_too_long" });
                feedbackList.Add(new Feedback { Descrizione = "有几句歌词，缺少从开头或结尾。                                                ", ShortDescription = "错误的歌词       ", Value = "wrong_verses" });
                feedbackList.Add(new Feedback { Descrizione = "这个文本开起来太恶心了，赶紧给他改了！                    ", ShortDescription = "格式错误            ", Value = "wrong_formatting" });
                listPicker.ItemsSource = feedbackList;
                if (App.CurrentSong != null)
                {
                    // The heading set in the XAML followed by the song's detail, written whole so that a
                    // second arrival on the page does not append it again.
                    tbxSong.Text = "歌曲: " + App.CurrentSong.Name;
                    tbxArtist.Text = "歌手: " + App.CurrentSong.Artist.Name;
                    tbxAlbum.Text = "专辑: " + App.CurrentSong.Album.Name;
                }
                // This check runs only when all three keys are present; sending is then disabled
                // if either id is empty, since the request needs both.
                if(NavigationContext.QueryString.TryGetValue("lyric_id", out lyrics_id) && NavigationContext.QueryString.TryGetValue("track_id", out track_id) && NavigationContext.QueryString.TryGetValue("restartMP", out restartMP))
                {
                    if (lyrics_id == "" || track_id == "")
                    { 
                        btnSend.IsEnabled = false;
                    }
                }
            }
            catch
            { }
            base.OnNavigatedTo(e);
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            App.IsBack = true;
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WebClient reporting = new WebClient();
                Uri uriToDownload = new Uri("http://api.musixmatch.com/ws/1.1/track.lyrics.feedback.post?track_id=" + track_id + "&lyrics_id=" + lyrics_id + "&format=xml&apikey=YOUR_API_KEY&feedback=" + ((Feedback)listPicker.SelectedItem).Value);
                if (!reporting.IsBusy)
                {
                    // No completion handler is attached, so the reply is never read and the
                    // message below appears whatever the server answers.
                    reporting.OpenReadAsync(uriToDownload);
                }
                else
                {
                    reporting.CancelAsync();
                    reporting.OpenReadAsync(uriToDownload);
                }
                tbxResponse.Text = "已发送. ";
                btnSend.IsEnabled = false;
            }
            catch { }
        }
    }
}
