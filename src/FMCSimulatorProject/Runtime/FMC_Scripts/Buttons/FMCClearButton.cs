/// <summary>
/// CLR: with text in the scratchpad it clears it; with an empty scratchpad it shows CLR,
/// and the next line key deletes its field.
/// </summary>
public class FMCClearButton : FMCButton
{
    public enum DeletionMode
    {
        None, Entire, LR
    }
    public static DeletionMode deletionMode = DeletionMode.None;

    public override void PerformClick()
    {
        base.PerformClick();

        if (FMCScreenRenderer.Instance.GetKeypadText() == "")
        {
            FMCScreenRenderer.Instance.SetKeypad("CLR");
            deletionMode = DeletionMode.LR;
            return;
        }
        FMCScreenRenderer.Instance.ClearKeypad();
        deletionMode = DeletionMode.Entire;
    }
}
