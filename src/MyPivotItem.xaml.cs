/*
 * Shows one SongData as the data context of its XAML bindings. Expanding the looping selector
 * collapses two text elements, and collapsing the selector makes them visible again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Resources;
using Microsoft.Phone.Info;
using System.IO.IsolatedStorage;
using System.Windows.Threading;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using System.Net.NetworkInformation;
using Microsoft.Phone.Net.NetworkInformation;
using System.Windows.Resources;
using Microsoft.Phone.Controls;

namespace MusicLyric
{
    /// <summary>
    /// Implements a pivot item.
    /// </summary>
    public partial class MyPivotItem : UserControl
    {
        /// <summary>
        /// The handler is attached after InitializeComponent because loopingSel exists only once
        /// the XAML has loaded.
        /// </summary>
        public MyPivotItem(SongData sData)
        {
            // Required to initialize variables
            InitializeComponent();
            this.DataContext = sData;
            this.loopingSel.IsExpandedChanged += new DependencyPropertyChangedEventHandler(loopingSel_IsExpandedChanged);                    
        }

        /// <summary>
        /// Reads IsExpanded from the selector itself, not from the event arguments. An exception is
        /// swallowed, which leaves the element not yet switched in its previous state.
        /// </summary>
        private void loopingSel_IsExpandedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (this.loopingSel.IsExpanded)
                {
                    this.tbxIsThereLrc.Visibility = Visibility.Collapsed;
                    this.tbxIsThereLrc1.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.tbxIsThereLrc.Visibility = Visibility.Visible;
                    this.tbxIsThereLrc1.Visibility = Visibility.Visible;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// It is called when the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Any exception from the base template step is caught and ignored, so it does not
            // propagate out of OnApplyTemplate.
            try
            {
                base.OnApplyTemplate();
            }
            catch
            {
            }
        }
    }
}
