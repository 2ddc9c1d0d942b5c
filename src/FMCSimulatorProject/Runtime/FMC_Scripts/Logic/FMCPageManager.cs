/*
 * Drives page loading on the FMC screen. Awake builds the page data once: it caches every page
 * element and page asset, then has each page pick its own elements, showing a caching notice on
 * the keypad line meanwhile. _LoadFMCPage applies a page to the renderer: keypad font, wallpaper,
 * an optional page-count reset, and the text settings and contents of every UI reader, then
 * restores recent page info. It also keeps a change flag that other code can set, clear and read.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using static FMCDataLoader;
using static FMCScreenRenderer;
using static FMCScreenUIElement;
/// <summary>
/// This class handles FMC page changes.
/// </summary>
public class FMCPageManager : MonoBehaviour
{
    public static FMCPageManager instance;
    [SerializeField]
    FMCController controller;
    public bool loadSavedOnPageReady = true;
    bool pageChangesMade;
    public void FlagPageHasChanged()
    {
        pageChangesMade = true;
    }
    public void ResetFlagPageHasChanged()
    {
        pageChangesMade = false;
    }
    public bool GetPageChangedStatus()
    {
        return pageChangesMade;
    }
    public bool resetFMCOnStart = true;
    [SerializeField]
    TMPro.TMP_FontAsset defaultFMCFont;

    #region startup
    void Awake()
    {
        instance = this; 
        // Replaces any inspector value with the FMCController on the same GameObject.
        controller = GetComponent<FMCController>();

        FMCScreenRenderer.Instance.SetKeypad("Caching pages/elements...".ToUpper());

        // Elements are cached before pages because each page filters the full element set in
        // SetPageElements.
        FMCPageElement.CacheAllFMCPagesElements(out FMCPageElement[] cachedPageElements);
        FMCPage.CacheInstances(out FMCPage[] cachedFMCPages);

        foreach (var fMCPage in cachedFMCPages)
        {
            fMCPage.SetPageElements(cachedPageElements);
        }

        FMCScreenRenderer.Instance.ClearKeypad();
    }

    void Start()
    {
        ResetFMC(resetFMCOnStart);
    }
    #endregion
    #region methods
    [Obsolete("NEEDS REVIEW TO MAKE SURE IT WORKS WITH RECENT UPDATES.")]
    void ResetFMC(bool resetFMCOnStart)
    {
        FMCScreenRenderer.Instance.maxNumberOfPagesInPage = 1;

        FMCScreenUIElement[] uiReaders = FMCScreenRenderer.Instance.GetButtonUIReaders();
        FMCPage fMCpage = FMCController.Instance.GetCurrentPage();

        foreach (var reader in uiReaders)
        {
            reader.SetReaderFromPage();
            // Restyles every reader, not just this one, using the current page.
            SetReadersTextSettingsFromPage(fMCpage);

            // Nested readers have their subtext blanked; others are read from the page a second
            // time, now after the text settings are applied.
            if (reader.GetIsNested())
                reader.SetEmptySubText();
            else reader.SetReaderFromPage();
        }
    }
    protected virtual void SetReadersTextSettingsFromPage(FMCPage _FMCpage)
    {
        FMCScreenUIElement[] uiReaders = FMCScreenRenderer.Instance.GetButtonUIReaders();

        foreach (var reader in uiReaders)
        {
            var dataChannel = reader.GetUIReaderDataChannel();
            reader.name = dataChannel.ToString();
            reader.SetReaderFontSize(_FMCpage.GetFontSize());
            reader.SetReaderFont(FMCPageManager.instance.GetDefaultFont());
            // Colours come from the element on the reader's key and are null when the page has no
            // element there.
            reader.SetColorMain(_FMCpage.GetMainColorOfLR(reader.ButtonLRSide));
            reader.SetSubColorSub(_FMCpage.GetSubColorOfLR(reader.ButtonLRSide));
            reader.name = dataChannel.ToString();
        }
    }
    public virtual void _LoadFMCPage(
        FMCScreenRenderer _FMCRenderer, FMCPage _FMCpage)
    {
        _FMCRenderer.SetKeypadFont(
            _FMCpage.KeypadFontOverride() ? // if
            _FMCpage.GetKeypadFont() :      // then
            defaultFMCFont);                // else

        FMCScreenUIElement[] uiReaders = _FMCRenderer.GetButtonUIReaders();

        _FMCRenderer.SetFMCWallpaperSprite(_FMCpage.GetFMCPageSprite());

        // For a page that starts a chain, the count restarts at one and grows by one per following
        // page, e.g. a chain of three pages reports 3.
        if (_FMCpage.ResetsPageCount == true)
        {
            _FMCRenderer.maxNumberOfPagesInPage = 1;
            SetPageNumber(1);
            _FMCpage.PopulateNumberOfAvailablePages(_FMCpage);
        }

        foreach (var reader in uiReaders)
        {
            reader.SetReaderFromPage();
            SetReadersTextSettingsFromPage(_FMCpage);

            if (reader.GetIsNested())
                reader.SetEmptySubText();
            else reader.SetReaderFromPage();

        }
        // Runs after the readers are filled, again only for pages that reset the count.
        if (_FMCpage.ResetsPageCount == true)
            ResetPageNumber();

        Debug.Log($"This page has {_FMCRenderer.maxNumberOfPagesInPage} total pages.");
        LoadRecentPageInfo();
    }

    public TMPro.TMP_FontAsset GetDefaultFont() =>
        defaultFMCFont;
    #endregion
}
