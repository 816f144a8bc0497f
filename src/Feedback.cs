/*
 * One feedback reason: Value is sent, and the two descriptions are shown.
 */
using System;

namespace MusicLyric
{
    public class Feedback
    {
        public String Descrizione { get; set; }
        public String Value { get; set; }
        public String ShortDescription { get; set; }
    }
}
