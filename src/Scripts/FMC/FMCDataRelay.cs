using System.Collections.Generic;
using UnityEngine;
using static FMCLRButton;

/// <summary>
/// Relays the selected FMC database: the values shown on the pages, kept per channel.
/// </summary>
public class FMCDataRelay : MonoBehaviour
{
    public static FMCDataRelay instance;

    FMCDatabase selectedDatabase = new FMCDatabase();

    void Awake() =>
        instance = this;

    public FMCDatabase GetSelectedFMCDatabase() =>
        selectedDatabase;
}

public class FMCDatabase
{
    readonly Dictionary<FmcFunc, string> subTexts = new Dictionary<FmcFunc, string>();

    public void SaveData(FmcFunc channel, string subText) =>
        subTexts[channel] = subText;

    public bool TryGetData(FmcFunc channel, out string subText) =>
        subTexts.TryGetValue(channel, out subText);

    public void EraseData(FmcFunc channel) =>
        subTexts.Remove(channel);
}
