/*
 * Four marquee scroll directions, valued 0 to 3 in the order listed.
 */
using Microsoft.Phone.Shell;
using System.Windows;
using System.Windows.Threading;

namespace MusicLyric
{
    public enum MarqueeType
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }
}
