/*
 * Pairs a language's display description with its code as two settable properties, without
 * validation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Info;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.BackgroundAudio;
using System.Resources;

namespace MusicLyric
{
    /// <summary>
    /// A language with its description and code.
    /// </summary>
    public class Language
    {
        public String Descrizione { get; set; }

        /// <summary>
        /// Any string, null included, is accepted as the code.
        /// </summary>
        public string LangCode { get; set; }
    }
}
