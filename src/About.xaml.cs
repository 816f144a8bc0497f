/*
 * Shows the trial panel only while the app's marketplace license is a trial, and opens the store
 * detail page from the purchase button. Pressing Back sets the shared App.IsBack flag without
 * cancelling the navigation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Advertising.Mobile.UI;


namespace MusicLyric
{
    public partial class About : PhoneApplicationPage
    {
        /// <summary>
        /// The license is checked once, in the constructor, so the trial panel does not update if
        /// the license changes while the page is open.
        /// </summary>
        ApplicationLicense license = new ApplicationLicense();

        public About()
        {
            InitializeComponent();
            if (license.IsInTrialMode)
            {
                this.trialPanel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.trialPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void PurchaseButtonClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Phone.Tasks.MarketplaceDetailTask marketplaceDetailTask =
                    new Microsoft.Phone.Tasks.MarketplaceDetailTask();
            // No content identifier is set on the task before it is shown.
            marketplaceDetailTask.Show();
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // e.Cancel is left unset, so the back navigation still happens after the flag is
            // raised.
            App.IsBack = true;
        }
    }

    public class ApplicationLicense
    {
        public bool IsInTrialMode
        {
            get
            {
                // A new LicenseInformation object is created on every read, so each get queries
                // the license again.
                Microsoft.Phone.Marketplace.LicenseInformation licenseInformation = new Microsoft.Phone.Marketplace.LicenseInformation();
                return licenseInformation.IsTrial();
            }
        }
    }
}
