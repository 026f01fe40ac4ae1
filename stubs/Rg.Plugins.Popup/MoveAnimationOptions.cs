// Stand-in for the Rg.Plugins.Popup package, which no registry here serves: only the members this app calls.
namespace Rg.Plugins.Popup.Enums
{
    /// <summary>Where a popup comes in from and goes out to.</summary>
    public enum MoveAnimationOptions
    {
        Center,
        Left
    }
}
