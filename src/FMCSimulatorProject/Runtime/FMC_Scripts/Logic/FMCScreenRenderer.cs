/*
 * Holds the FMC screen's text as plain strings: the title, the scratchpad and a page counter, plus
 * lookups over the readers' static list. The static page methods work through Instance, which
 * Awake sets, so they need Awake to have run. The page counter is static, while its upper limit is
 * a field of the instance.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The FMC's screen: the title line with the page number, the readers beside the line keys, and the scratchpad.
/// </summary>
public class FMCScreenRenderer : MonoBehaviour
{
    public static FMCScreenRenderer Instance;

    public int maxNumberOfPagesInPage = 1;
    /// <summary>
    /// Shared by all instances; it starts at 1 and only the methods below change it.
    /// </summary>
    static int pageNumber = 1;

    [SerializeField] string emptyLRString = "----";
    string title = "";
    string keypad = "";
    TMP_FontAsset keypadFont;
    Sprite wallpaper;

    void Awake() =>
        Instance = this;

    #region keypad
    public string GetKeypadText() =>
        keypad;

    public void SetKeypad(string text) =>
        keypad = text;

    public void AppendKeypad(string text) =>
        keypad += text;

    public void ClearKeypad()
    {
        keypad = "";
        // Clearing also cancels a pending CLR, so the next line key deletes nothing.
        FMCClearButton.deletionMode = FMCClearButton.DeletionMode.None;
    }

    public void DisplayFormatErrorMessage() =>
        SetKeypad(FMCInputManager.GetIncorrectInputMessage());

    public void ThrowFMCError(string message)
    {
        SetKeypad(message);
        Debug.LogError("FMC: " + message);
    }

    public void SetKeypadFont(TMP_FontAsset font) =>
        keypadFont = font;
    #endregion

    public string GetFMCEmptyLRString() =>
        emptyLRString;

    public FMCScreenUIElement[] GetButtonUIReaders() =>
        FMCScreenUIElement.Readers.ToArray();

    /// <summary>
    /// Returns the first reader whose current page channel matches, or null if none does. The
    /// answer changes when another page loads.
    /// </summary>
    public FMCScreenUIElement GetButtonUIReader(FMCLRButton.FmcFunc channel) =>
        FMCScreenUIElement.Readers.Find(reader => reader.GetUIReaderDataChannel() == channel);

    public void SetFMCWallpaperSprite(Sprite sprite) =>
        wallpaper = sprite;

    #region title
    public void SetTitle(string pageTitle) =>
        title = pageTitle.Trim();

    /// <summary>
    /// Title "INIT A" on page 1 of 1 gives "INIT A  1/1".
    /// </summary>
    public string GetTitleLine() =>
        $"{title}  {pageNumber}/{maxNumberOfPagesInPage}";

    public static void SetPageNumber(int number) =>
        pageNumber = number;

    public static void ResetPageNumber() =>
        SetPageNumber(1);

    /// <summary>
    /// Wraps around: with a maximum of 3, page 3 goes to 1.
    /// </summary>
    public static void IncrementPageNumber() =>
        SetPageNumber(pageNumber >= Instance.maxNumberOfPagesInPage ? 1 : pageNumber + 1);

    /// <summary>
    /// Wraps the other way: page 1 goes to the maximum.
    /// </summary>
    public static void DecrementPageNumber() =>
        SetPageNumber(pageNumber <= 1 ? Instance.maxNumberOfPagesInPage : pageNumber - 1);
    #endregion
}
