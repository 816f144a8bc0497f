/*
 * Keeps the XNA Framework running inside the Silverlight app by calling
 * FrameworkDispatcher.Update, once in the constructor and then about every 33 ms (333333 ticks of
 * 100 ns) from a DispatcherTimer. As an IApplicationService it is started and stopped with the
 * application's lifetime, so the timer only ticks between StartService and StopService.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;

namespace MusicLyric
{
    /// <summary>
    /// Application service that uses a dispatcher timer to regularly call
    /// Update on the XNA Framework.
    /// </summary>
    public sealed class XNAFrameworkDispatcherService : IApplicationService
    {
        // Internal timer used to regularly call Update
        DispatcherTimer frameworkDispatcherTimer;

        /// <summary>
        /// Initializes a new instance of the XNAFrameworkDispatcherService class.
        /// </summary>
        public XNAFrameworkDispatcherService()
        {
            // Instantiate the timer
            frameworkDispatcherTimer = new DispatcherTimer();
            // Set the timeout interval to approximately 30 Hz
            frameworkDispatcherTimer.Interval = TimeSpan.FromTicks(333333);
            // Wire up the timer's Tick event
            frameworkDispatcherTimer.Tick += frameworkDispatcherTimer_Tick;

            // Startup the XNA Framework
            FrameworkDispatcher.Update();
        }

        /// <summary>
        /// Event handler for the timer's Tick event.
        /// </summary>
        private void frameworkDispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Ticks run on the UI thread, so XNA work processed by each Update, such as media
            // events, is handled there.
            FrameworkDispatcher.Update();
        }

        void IApplicationService.StartService(ApplicationServiceContext context)
        {
            // Start the timer when the application starts
            frameworkDispatcherTimer.Start();
        }

        /// <summary>
        /// After this no more Update calls are made until the timer is started again.
        /// </summary>
        void IApplicationService.StopService()
        {
            // Stop the timer when the application exits
            frameworkDispatcherTimer.Stop();
        }
    }
}
