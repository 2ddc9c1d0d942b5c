/*
 * A reader beside a line key, which registers itself in a static list on Awake and leaves it on
 * OnDestroy. Its title and channel are read from the current page of FMCController.Instance, so
 * every lookup follows whichever page is loaded. SetSubTextAndClear ties the reader to the
 * selected database and to the scratchpad.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using static FMCLRButton;

/// <summary>
/// A reader beside a line key: the title of the current page's element on that side, and the data under it.
/// </summary>
public class FMCScreenUIElement : MonoBehaviour
{
    /// <summary>
    /// Shared by all readers. GetUIReader returns the first reader registered for a side.
    /// </summary>
    public static List<FMCScreenUIElement> Readers = new List<FMCScreenUIElement>();

    public FMCLRSide ButtonLRSide;
    public List<string> subInputHistory = new List<string>();

    string mainText = "", subText = "";
    string mainColor, subColor;
    float fontSize;
    TMP_FontAsset font;

    void Awake() =>
        Readers.Add(this);

    void OnDestroy() =>
        Readers.Remove(this);

    /// <summary>
    /// Returns null when no registered reader has that side.
    /// </summary>
    public static FMCScreenUIElement GetUIReader(FMCLRSide side) =>
        Readers.Find(reader => reader.ButtonLRSide == side);

    /// <summary>
    /// A null element means the page has nothing on this side.
    /// </summary>
    FMCPageElement GetPageElement() =>
        FMCController.Instance.GetCurrentPage().GetTitleLR(ButtonLRSide);

    public void SetReaderFromPage()
    {
        FMCPageElement element = GetPageElement();
        mainText = element != null ? element.GetTitle() : "";
        // A side with a data channel shows the empty placeholder ("----" by default), and any
        // saved value is lost here until FMCDataLoader puts it back.
        subText = GetUIReaderDataChannel() != FmcFunc.None ? FMCScreenRenderer.Instance.GetFMCEmptyLRString() : "";
    }

    public FmcFunc GetUIReaderDataChannel() =>
        FMCController.Instance.GetCurrentPage().GetFMCDataChannel(ButtonLRSide);

    /// <summary>
    /// The ?. makes a side without an element count as not nested.
    /// </summary>
    public bool GetIsNested() =>
        GetPageElement()?.GetSubpage() != null;

    public string GetMainText() =>
        mainText;

    public string GetSubText() =>
        subText;

    public void SetSubText(string text)
    {
        subText = text;
        // Each value shown is recorded, including values restored by FMCDataLoader.
        // SetEmptySubText records nothing.
        subInputHistory.Add(text);
    }

    public void SetEmptySubText() =>
        subText = "";

    /// <summary>Shows the value, saves it under the reader's channel and clears the scratchpad.</summary>
    public void SetSubTextAndClear(string text)
    {
        SetSubText(text);
        // Saved under the current page's channel for this side, so the page must still be loaded.
        // Clearing the scratchpad also resets the CLR deletion mode.
        FMCDataRelay.instance.GetSelectedFMCDatabase().SaveData(GetUIReaderDataChannel(), text);
        FMCScreenRenderer.Instance.ClearKeypad();
    }

    public void SetReaderFontSize(float size) =>
        fontSize = size;

    public void SetReaderFont(TMP_FontAsset fontAsset) =>
        font = fontAsset;

    public void SetColorMain(string color) =>
        mainColor = color;

    public void SetSubColorSub(string color) =>
        subColor = color;
}
