// Stand-in for the MR.Gestures package, which no registry here serves: only the members this app calls.
using System;

namespace MR.Gestures
{
    /// <summary>A Xamarin.Forms RelativeLayout that reports a two-finger rotation on it.</summary>
    public class RelativeLayout : Xamarin.Forms.RelativeLayout
    {
        public event EventHandler<RotateEventArgs> Rotated;

        /// <summary>What the platform calls when a rotation gesture on this layout ends.</summary>
        public void SendRotated()
        {
            Rotated?.Invoke(this, new RotateEventArgs());
        }
    }
}
