using System.Linq;
using static FMCInputProcessor;
using static FMCLRButton;

/// <summary>
/// A processed scratchpad entry: its fragments, grouped by data type.
/// </summary>
public class FMCProcessedInformation
{
    /// <summary>
    /// The readers below take the first fragment of the first group, so this array and its first
    /// group must not be empty. ProcessInput never announces them empty.
    /// </summary>
    public FMCProcessedinputGroup[] fMCProcessedinputGroups;

    FMCFragmentProcess FirstFragment() =>
        fMCProcessedinputGroups[0].processedInputs[0];

    public FmcFunc GetFMCChannel() =>
        FirstFragment()._channel;

    public FMCScreenUIElement GetFMCReader() =>
        FirstFragment()._ProcessedFragment.FMCScreenUIElement;

    /// <summary>
    /// Returns null when no group has the type. With duplicate types, the first group wins.
    /// </summary>
    public FMCProcessedinputGroup GetGroupByDataType(FMCDataType type) =>
        fMCProcessedinputGroups.FirstOrDefault(group => group.GetFMCData() == type);
}

public class FMCProcessedinputGroup
{
    readonly FMCDataType dataType;
    public FMCFragmentProcess[] processedInputs;

    public FMCProcessedinputGroup(FMCDataType _dataType, FMCFragmentProcess[] _processedInputs)
    {
        dataType = _dataType;
        processedInputs = _processedInputs;
    }

    public FMCDataType GetFMCData() =>
        dataType;

    public string[] GetAllStringsFromAllFragments() =>
        processedInputs.Select(fragment => fragment._inputString).ToArray();
}

/// <summary>
/// One matched substring, with the channel it was entered on.
/// </summary>
public class FMCFragmentProcess
{
    public FmcFunc _channel;
    public string _inputString;
    public FMCInputFragment _ProcessedFragment;
}

/// <summary>
/// The entry that a fragment came from: the scratchpad and the reader of its line key.
/// </summary>
public class FMCInputFragment
{
    public FMCScreenUIElement FMCScreenUIElement;
    public string insertedKeypad;
}
