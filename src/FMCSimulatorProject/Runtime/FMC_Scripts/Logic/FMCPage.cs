/*
 * Page definition asset for the FMC screen. It holds title text and colours, fonts, background,
 * links to the next and previous pages, and the elements bound to its side keys. On startup
 * CacheInstances loads every page asset from Resources. SetPageElements then gives each page the
 * elements that name it as owner, split by key letter into an L array and an R array. Side keys,
 * the page manager and the renderer query these arrays for a key's element, data channel, colours
 * or subpage, while PopulateNumberOfAvailablePages walks the subpage chain to count pages.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using static FMCLRButton;

/// <summary>
/// FMCPages are scriptable objects which contains dynamic information to be loaded into a FMCScreenRenderer.
/// </summary>
[CreateAssetMenu(fileName = "FMCPage", menuName = "FMC/Pages/FMCPage")]
public class FMCPage : ScriptableObject
{
    /// <summary>
    /// Every page loaded by CacheInstances; a second call appends the same assets again.
    /// </summary>
    public static List<FMCPage> Instances = new List<FMCPage>();

    public static void CacheInstances(out FMCPage[] cache)
    {
        FMCPage[] pageResourceObjects =
            Resources.LoadAll<FMCPage>("Self Load/FMC ScriptableObjects/FMC Suites/");

        foreach (var resource in pageResourceObjects)
            Instances.Add(resource);

        cache = pageResourceObjects;
        Debug.Log($"Cached {pageResourceObjects.Length} FMC pages.");
    }

    public enum FMCPageCategory
    {
        UNDEFINED,
        DIR,
        PROG,
        PERF,
        INIT,
        DATA,
        BLANK0,
        F_PLN,
        RAD_NAV,
        FUEL_PRED,
        SEC_F_PLN,
        ATC_COMM,
        MCDU_MENU,
        BLANK1,
        BLANK2
    }

    [SerializeField]
    FMCSuite suite;

    [SerializeField]
    FMCPageCategory pageCategory;
    public FMCPageCategory GetFMCPageCategory() =>
        pageCategory;

    [SerializeField]
    private string pageTitle = "Page ##";

    [SerializeField]
    private FMCPage subPage, prevPage;

    [Header("Type opening & closing brackets.")]
    [SerializeField]
    string bracketsForm = "[]";

    [Header("Booleans")]
    [SerializeField] public bool ResetsPageCount = false;
    [SerializeField] bool bracketedTitle = false;

    [Header("")]
    //Additional page details
    [SerializeField]
    private string titleSubtext = "";
    [SerializeField]
    private string _titleMainColor = "white",
        _titleSubColor = "orange";

    string titlePrefix = "";
    [SerializeField]
    float fontSize = 24;
    [SerializeField]
    TMP_FontAsset keypadFont;
    [SerializeField]
    TMP_FontAsset _titleFont;

    [SerializeField]
    private Color BGColor = Color.black; // This is the default color.
    [SerializeField]
    Sprite FMCPageSprite;
    [SerializeField]
    private Color BGSpriteColor = Color.grey; // This is the default sprite's filter color
    #region methods
    public void PopulateNumberOfAvailablePages(FMCPage root)
    {
        // Counts each page after this one in the subpage chain, stopping at a null link or at the
        // root. For A→B→C→A called on A, A and B each add one and C stops at A, so a count reset
        // to 1 ends at 3. A loop that never returns to root recurses without end.
        if (subPage != null && subPage != root)
        {
            FMCScreenRenderer.Instance.maxNumberOfPagesInPage += 1;
            subPage.PopulateNumberOfAvailablePages(root);
        }
    }
    public FMCPage GetSubPage() =>
        subPage;
    public FMCPage GetPrevPage() =>
        prevPage;
    public TMP_FontAsset GetKeypadFont() =>
        keypadFont;
    public bool KeypadFontOverride() =>
        keypadFont != null;
    public string GetPageTitle()
    {
        // titlePrefix is not serialized and stays empty, so a page titled INIT with no subtext
        // yields " INIT " with a space on both sides.
        return titlePrefix + " " + pageTitle + " " + GetSubText();
    }
    public TMP_FontAsset GetTitleFont()
    {
        // Falls back to the page manager's default font, so FMCPageManager.instance must already
        // be set.
        if (_titleFont == null)
            return FMCPageManager.instance.GetDefaultFont();

        return _titleFont;
    }
    public void SetTitleSubtext(string x)
    {
        titleSubtext = x;
    }
    public string GetSubText()
    {
        // Uses bracketsForm only when bracketedTitle is set and there is subtext; otherwise it
        // returns the bare subtext or an empty string. With "[]", subtext ABC and sub colour
        // orange, Insert at index 1 gives [<color="orange">ABC</color>]. bracketsForm must hold at
        // least one character for Insert(1) to succeed.
        bool textExists = (titleSubtext != "");
        string x = bracketsForm;

        // eg: [-----]
        if (bracketedTitle && textExists)
        {
            x = x.Insert(1, ("<color=\"" + GetTitleSubColor().ToLower() + "\">" + titleSubtext + "</color>"));
            return x;
        }
        else if (textExists)
        {
            return titleSubtext;
        }
        else return "";
    }
    public string GetTitleMainColor() =>
        _titleMainColor;

    public string GetTitleSubColor() =>
        _titleSubColor;

    public float GetFontSize() =>
        fontSize;

    public Color GetFMCPageColor() =>
        BGColor;

    public Sprite GetFMCPageSprite() =>
        FMCPageSprite;

    public Color GetFMCPageSpriteColor() =>
        BGSpriteColor;

    #endregion

    #region FMCPageElements
    /// <summary>
    /// Scans the whole element set, keeps only elements owned by this page and replaces both
    /// arrays, so a second call rebuilds rather than adds. Elements on M keys match neither branch
    /// and are dropped.
    /// </summary>
    public void SetPageElements(FMCPageElement[] val)
    {
        List<FMCPageElement> L = new List<FMCPageElement>(), R = new List<FMCPageElement>();

        foreach (var element in val)
        {
            if (element.GetOwnerPage() != this)
                continue;

            char LRSide = GetLRSideLetter(element.GetLRID());
            if (LRSide == 'L')
            {
                L.Add(element);
                Debug.Log("Assigned " + element.GetTitle() + " (L) to " + GetPageTitle() + ".");
                continue;
            }
            if (LRSide == 'R')
            {
                R.Add(element);
                Debug.Log("Assigned " + element.GetTitle() + " (R) to " + GetPageTitle() + ".");
                continue;
            }
        }
        _pageElements_L = L.ToArray();
        _pageElements_R = R.ToArray();
        Debug.Log($"Page {GetPageTitle()} has been assigned {_pageElements_L.Length + _pageElements_R.Length} elements.");
    }

    /// <summary>
    /// Rebuilt by SetPageElements at runtime; any values set in the inspector are replaced.
    /// </summary>
    [Header("Auto-filled:")]
    [SerializeField]
    FMCPageElement[] _pageElements_L, _pageElements_R;

    /// <summary>
    /// Returns the whole array for the key's side, not only the key's own element. M keys give
    /// null, so callers that loop over the result must pass an L or R key.
    /// </summary>
    public FMCPageElement[] GetTitlesLR(FMCLRSide LRID)
    {
        FMCPageElement[] x;
        char LRSide = GetLRSideLetter(LRID);

        switch (LRSide)
        {
            case 'L':
                x = _pageElements_L;
                break;

            case 'R':
                x = _pageElements_R;
                break;

            default:
                x = null;
                break;
        }

        return x;
    }
    /// <summary>
    /// Exact-key lookup within the side's array; the first element with the same key wins, and null
    /// means nothing is bound there.
    /// </summary>
    public FMCPageElement GetTitleLR(FMCLRSide LRID)
    {
        foreach (var title in GetTitlesLR(LRID))
        {
            if (title.GetLRID() == LRID)
            {
                return title;
            }
        }
        return null;
    }
    /// <summary>
    /// One entry per element on the whole side, in array order, not just for LRID.
    /// </summary>
    public string[] GetColors(FMCLRSide LRID)
    {
        FMCPageElement[] titles = GetTitlesLR(LRID);
        List<string> colors = new List<string>();
        foreach (var title in titles)
        {
            colors.Add(title.GetColor());
        }
        return colors.ToArray();
    }
    public string GetMainColorOfLR(FMCLRSide LRID)
    {
        foreach (var elem in GetTitlesLR(LRID))
        {
            if (elem.GetLRID() == LRID)
            {
                return elem.GetColor();
            }
        }
        return null;
    }
    public string GetSubColorOfLR(FMCLRSide LRID)
    {
        foreach (var elem in GetTitlesLR(LRID))
        {
            if (elem.GetLRID() == LRID)
            {
                return elem.GetSubColor();
            }
        }
        return null;
    }
    /// <summary>
    /// Side-wide like GetColors; GetFMCDataChannel gives the channel of a single key.
    /// </summary>
    public FmcFunc[] GetFMCDataChannels(FMCLRSide LRID)
    {
        FMCPageElement[] titles = GetTitlesLR(LRID);
        List<FmcFunc> channels = new List<FmcFunc>();
        foreach (var title in titles)
        {
            channels.Add(title.GetChannel());
        }
        return channels.ToArray();
    }
    /// <summary>
    /// FmcFunc.None stands for no element bound to this exact key.
    /// </summary>
    public FmcFunc GetFMCDataChannel(FMCLRSide LRID)
    {
        foreach (var element in GetTitlesLR(LRID))
        {
            if (element.GetLRID() == LRID)
                return element.GetChannel();
        }
        return FmcFunc.None;
    }
    public FMCPage[] GetPages(FMCLRSide LRID)
    {
        FMCPageElement[] Elems = GetTitlesLR(LRID);
        List<FMCPage> pages = new List<FMCPage>();
        foreach (var title in Elems)
        {
            pages.Add(title.GetSubpage());
        }
        return pages.ToArray();
    }

    /// <summary>
    /// Returns 'L', 'R', or 'M' for any FMCLRID input. 
    /// </summary>
    private char GetLRSideLetter(FMCLRButton.FMCLRSide LRID)
    {
        // Takes the first character of the enum name, e.g. R3 gives 'R'; the names are already
        // upper case.
        return LRID.ToString().ToUpper()[0];
    }
    #endregion

    [TextArea(32, 32)]
    [SerializeField]
    string resourceLinks;
}
