using UnityEngine;

/// <summary>
/// Applies the scratchpad to the field of a line key: checks its format, then hands it to the input processor.
/// </summary>
public static class FMCInputManager
{
    public static string GetIncorrectInputMessage() =>
        "FORMAT ERROR";

    public static void _ApplyInputToFMC(FMCLRButton button)
    {
        FMCLRButton.FmcFunc channel = FMCController.Instance.GetCurrentPage().GetFMCDataChannel(button.GetFMCLRID());
        string keypad = FMCScreenRenderer.Instance.GetKeypadText();

        // A channel without a regular expression has no separator types either.
        if (FMCRegex.GetChannelSeparators(channel) == null || !FMCRegex.instance.CheckValidRead(keypad, channel))
        {
            Debug.LogError($"FMC: {keypad} is not valid for {channel}.");
            FMCScreenRenderer.Instance.SetKeypad(GetIncorrectInputMessage());
            return;
        }
        FMCInputProcessor.ProcessInput(button, channel, keypad);
    }
}
