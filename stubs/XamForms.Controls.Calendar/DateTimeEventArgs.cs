// Stand-in for the XamForms.Controls.Calendar package, which no registry here serves: only the members this app calls.
using System;

namespace XamForms.Controls
{
    /// <summary>The date a <see cref="Calendar.DateClicked"/> is about.</summary>
    public class DateTimeEventArgs : EventArgs
    {
        public DateTimeEventArgs(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        public DateTime DateTime { get; }
    }
}
