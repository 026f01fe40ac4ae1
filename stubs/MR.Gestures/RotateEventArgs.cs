// Stand-in for the MR.Gestures package, which no registry here serves: only the members this app calls.
using System;

namespace MR.Gestures
{
    /// <summary>The arguments of a rotation gesture.</summary>
    public class RotateEventArgs : EventArgs
    {
    }
}
