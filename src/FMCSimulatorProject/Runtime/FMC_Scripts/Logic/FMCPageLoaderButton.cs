using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// These are Page LOADER buttons because they only change the page displayed, they do NOT have the functionality
/// to change certain parameters in the aircraft (eg the FMC's altitude, waypoint displays, etc.)
/// Moreover, a PageLoader button is likely attached to a colored key on the FMC,
/// and does not have the ability to receive keypad input.
/// </summary>
public class FMCPageLoaderButton : FMCButton
{
    /// <summary>
    /// Assigned in the Inspector. Each press hands this page to the controller; keypad text is
    /// never read.
    /// </summary>
    [SerializeField]
    private FMCPage targetFMCPage;

    public FMCPage GetFMCPage() =>
        targetFMCPage;

    public override void PerformClick()
    {
        base.PerformClick();
        FMCController.Instance.LoadFMCPage(targetFMCPage);
    }
}
