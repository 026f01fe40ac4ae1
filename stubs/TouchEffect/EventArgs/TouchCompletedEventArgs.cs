// Stand-in for the TouchEffect package, which no registry here serves: only the members this app calls.
namespace TouchEffect.EventArgs
{
    /// <summary>The arguments of a finished touch.</summary>
    public class TouchCompletedEventArgs : System.EventArgs
    {
    }
}
