using System;
using System.Windows.Forms;

namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// A hidden window of the thread that makes it: what is posted to it runs on that thread,
    /// whether or not the control that uses it has a window of its own yet.
    /// </summary>
    internal class UIThreadPoster : Control
    {
        public UIThreadPoster()
        {
            CreateHandle();
        }

        /// <summary>
        /// Runs aAction on the poster's thread, unless the poster is gone.
        /// </summary>
        public void Post(MethodInvoker aAction)
        {
            try
            {
                BeginInvoke(aAction);
            }
            catch (InvalidOperationException)
            {
                // Disposed on its own thread meanwhile: nobody is left to tell.
            }
        }
    }
}
