/*
 * Turns an entry that has passed the format check into grouped fragments. For each distinct
 * separator type of the channel, every match of that type's separation expression becomes a
 * fragment in one group. When nothing matches, the whole entry becomes one group, typed by
 * FMCRegex's own matching. The result is raised through OnDataProcessComplete rather than
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static FMCLRButton;

/// <summary>
/// Splits an accepted scratchpad into fragments by the channel's separator types, groups them by data type
/// and announces the result.
/// </summary>
public static class FMCInputProcessor
{
    public enum FMCDataType
    {
        None, Airport, Int, Frequency, Float, Runway, NavAid, AirlineID, THS, Flightlevel
    }

    public static event Action<FMCProcessedInformation> OnDataProcessComplete;

    public static void ProcessInput(FMCLRButton button, FmcFunc channel, string keypad)
    {
        FMCScreenUIElement reader = FMCScreenUIElement.GetUIReader(button.GetFMCLRID());
        FMCInputFragment fragment = new FMCInputFragment
        {
            FMCScreenUIElement = reader,
            insertedKeypad = keypad
        };
        // Every fragment shares this one FMCInputFragment, so the reader and the raw entry are the
        // same object across all groups.
        FMCFragmentProcess Fragment(string input) =>
            new FMCFragmentProcess { _channel = channel, _inputString = input, _ProcessedFragment = fragment };

        List<FMCProcessedinputGroup> groups = new List<FMCProcessedinputGroup>();
        // Distinct keeps a separator type that is listed twice from making two identical groups.
        // First throws if the separation table has no entry for a listed type.
        foreach (FMCDataType separator in FMCRegex.GetChannelSeparators(channel).Distinct())
        {
            string regex = FMCRegex.GetSeparationExpressionsTable.First(pair => pair.dataType == separator).regex;
            FMCFragmentProcess[] fragments =
                Regex.Matches(keypad, regex).Select(match => Fragment(match.Value)).ToArray();
            if (fragments.Length > 0)
                groups.Add(new FMCProcessedinputGroup(separator, fragments));
        }
        // This fallback means the groups are never empty, which FMCProcessedInformation's
        // first-fragment getters rely on.
        if (groups.Count == 0)
            groups.Add(new FMCProcessedinputGroup(
                FMCRegex.GetMatchingFMCDataTypeForString(keypad, out _), new[] { Fragment(keypad) }));

        OnDataProcessComplete?.Invoke(new FMCProcessedInformation { fMCProcessedinputGroups = groups.ToArray() });
    }
}
