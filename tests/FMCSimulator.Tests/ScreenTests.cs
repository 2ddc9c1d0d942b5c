/*
 * Screen tests check the start page, scratchpad typing, page keys, the CLR modes, reloading of
 * saved values and camera focus. Each runs on a fresh scene.
 */
using Xunit;
using static FMCLRButton;

public class ScreenTests : FMCSceneTest
{
    [Fact]
    public void StartShowsInitAWithItsRowTitles()
    {
        string[] screen = Enter("");
        Assert.Equal("INIT  1/2", screen[0]);
        Assert.Equal("CO RTE           FROM/TO", screen[1]);
        Assert.Equal("----                ----", screen[2]);
        Assert.Equal("CRZ FL/TEMP     GND TEMP", screen[11]);
        Assert.Equal("[]", screen[13]);
    }

    [Fact]
    public void NumpadTypesAndTheNextKeyClearsAMessageOrAClearMode()
    {
        // KJFK on L4 gives FORMAT ERROR, and typing 1 replaces the message. The first CLR finds 1
        // and clears it; the second finds an empty scratchpad and shows CLR. Typing A then
        // replaces CLR.
        Enter("KJFK");
        Assert.Equal("KJFK", Keypad);
        Enter("L4");
        Assert.Equal(FMCInputManager.GetIncorrectInputMessage(), Keypad);
        Enter("1");
        Assert.Equal("1", Keypad);
        Enter("CLR CLR");
        Assert.Equal("CLR", Keypad);
        Enter("A");
        Assert.Equal("A", Keypad);
    }

    [Fact]
    public void PageKeysOpenTheirPages()
    {
        Assert.Equal("V1                   RWY", Enter("PERF")[1]);
        Assert.Equal("TAKE OFF  1/1", Title);
        Assert.Equal("<DEPARTURE", Enter("F-PLN")[1].Trim());
        Assert.Equal("F-PLN  1/1", Title);
        Enter("INIT");
        Assert.Equal("INIT  1/2", Title);
    }

    [Fact]
    public void NextAndPrevFlipBetweenInitAAndB()
    {
        // NEXT and PREV both wrap between the two INIT pages. On the single DEPARTURE page, NEXT
        // leaves the title unchanged.
        Assert.StartsWith("TAXI", Enter("NEXT")[1]);
        Assert.Equal("INIT  2/2", Title);
        Assert.StartsWith("CO RTE", Enter("NEXT")[1]);
        Assert.Equal("INIT  1/2", Title);
        Assert.StartsWith("TAXI", Enter("PREV")[1]);
        Assert.Equal("INIT  2/2", Title);
        Assert.StartsWith("CO RTE", Enter("PREV")[1]);
        Assert.Equal("INIT  1/2", Title);
        Enter("F-PLN L1 NEXT");
        Assert.Equal("DEPARTURE  1/1", Title);
    }

    [Fact]
    public void LineKeyWithEmptyScratchpadOpensTheLinkedPage()
    {
        Enter("F-PLN L1");
        Assert.Equal("DEPARTURE  1/1", Title);
        Enter("PREV");
        Assert.Equal("F-PLN  1/1", Title);
    }

    [Fact]
    public void ClearDeletesAFieldOrTheScratchpad()
    {
        // With 80 saved on L5, CLR finds an empty scratchpad and enters LR mode. L5 then deletes
        // the field and its saved value and resets the mode to None. ABC CLR finds text and clears
        // it, giving Entire mode.
        Enter("80 L5 CLR");
        Assert.Equal("CLR", Keypad);
        Assert.Equal(FMCClearButton.DeletionMode.LR, FMCClearButton.deletionMode);
        Enter("L5");
        Assert.Equal("----", Data(FMCLRSide.L5));
        Assert.False(Database.TryGetData(FmcFunc.Set_CostIndex, out _));
        Assert.Equal(FMCClearButton.DeletionMode.None, FMCClearButton.deletionMode);

        Enter("ABC CLR");
        Assert.Equal("", Keypad);
        Assert.Equal(FMCClearButton.DeletionMode.Entire, FMCClearButton.deletionMode);
    }

    [Fact]
    public void ValuesStayAcrossPageChangesWhileLoadSavedIsSet()
    {
        // With loadSavedOnPageReady false, FMCDataLoader returns early, so L5 comes back as ----.
        Enter("80 L5 PERF INIT");
        Assert.Equal("80", Data(FMCLRSide.L5));
        FMCPageManager.instance.loadSavedOnPageReady = false;
        Enter("PERF INIT");
        Assert.Equal("----", Data(FMCLRSide.L5));
    }

    [Fact]
    public void ClickingTheFMCFocusesItAndEscapeResets()
    {
        // FOCUS must hide the line key descriptions, and ESC must show them again.
        Enter("FOCUS");
        Assert.False(FMCLRButton.displayFMCLRDescriptions);
        Enter("ESC");
        Assert.True(FMCLRButton.displayFMCLRDescriptions);
    }
}
