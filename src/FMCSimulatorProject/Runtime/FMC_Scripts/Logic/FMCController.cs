/*
 * Keeps the FMC's current page. Awake sets Instance and currentPage to the start page, Start loads
 * that page, and LoadFMCPage sets the page before the page manager runs and the title is set.
 */
using UnityEngine;

/// <summary>
/// Holds the FMC's current page and loads pages onto the screen.
/// </summary>
public class FMCController : MonoBehaviour
{
    public static FMCController Instance;

    [SerializeField]
    FMCPage startPage;
    FMCPage currentPage;

    void Awake()
    {
        Instance = this;
        currentPage = startPage;
    }

    void Start() =>
        LoadFMCPage(startPage);

    public FMCPage GetCurrentPage() =>
        currentPage;

    public FMCScreenRenderer GetFMCRenderer() =>
        FMCScreenRenderer.Instance;

    public void LoadFMCPage(FMCPage page)
    {
        currentPage = page;
        // Readers look the page up through GetCurrentPage, so currentPage must be assigned before
        // this call.
        FMCPageManager.instance._LoadFMCPage(GetFMCRenderer(), page);
        GetFMCRenderer().SetTitle(page.GetPageTitle());
        Debug.Log("Loaded page " + page.GetPageTitle());
    }
}
