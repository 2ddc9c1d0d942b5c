/// <summary>
/// Toggles between FMC pages, iterating through the loaded FMC pages once they are loaded.
/// </summary>
public class FMCNextPrevButton : FMCButton
{
    [UnityEngine.SerializeField] private flipMode mode = flipMode.Primary;
    [UnityEngine.SerializeField] private FlipDir flipDir = FlipDir.Next;
    public enum FlipDir
    {
        Next, Prev
    }
    public enum flipMode
    {
        Primary, Alternative
    }

    /// <summary>
    /// Walks the page chain set on the current FMCPage. Next follows its subpage link and Prev its
    /// prevPage link, with the renderer's page counter moved to match.
    /// </summary>
    public override void PerformClick()
    {
        base.PerformClick();

        if (mode == flipMode.Primary)
        {
            FMCPage subpage = FMCController.Instance.GetCurrentPage().GetSubPage();
            FMCPage prevPage = FMCController.Instance.GetCurrentPage().GetPrevPage();

            // Target page for the chosen direction; null leaves the current page in place.
            FMCPage pageToLoadOnNext = (flipDir == FlipDir.Next) ? subpage : prevPage;

            switch (flipDir)
            {
                case FlipDir.Next:
                    // The counter advances only when a next page exists, so Next on a page with no
                    // subpage leaves it unchanged.
                    if (subpage != null)
                        FMCScreenRenderer.IncrementPageNumber();
                    break;

                case FlipDir.Prev:
                    FMCScreenRenderer.DecrementPageNumber();
                    break;
            }

            if (pageToLoadOnNext != null)
                FMCController.Instance.LoadFMCPage(pageToLoadOnNext);
        }
    }
}
