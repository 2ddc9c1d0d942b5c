using UnityEngine;
using static FMCLRButton;

/// <summary>
/// One line of an FMC page: its owner page, side, title, data channel, or the sub page it links to.
/// </summary>
[CreateAssetMenu(fileName = "FMCPageElement", menuName = "FMC/Pages/FMCPageElement")]
public class FMCPageElement : ScriptableObject
{
    [SerializeField] FMCPage ownerPage;
    [SerializeField] FMCLRSide LRID;
    [SerializeField] string title = "";
    [SerializeField] FmcFunc channel = FmcFunc.None;
    [SerializeField] FMCPage subPage;
    [SerializeField] string color = "white", subColor = "cyan";

    public static void CacheAllFMCPagesElements(out FMCPageElement[] cache)
    {
        cache = Resources.LoadAll<FMCPageElement>("Self Load/FMC ScriptableObjects/FMC Suites/");
        Debug.Log($"Cached {cache.Length} FMC page elements.");
    }

    public FMCPage GetOwnerPage() =>
        ownerPage;
    public FMCLRSide GetLRID() =>
        LRID;
    public string GetTitle() =>
        title;
    public FMCPage GetSubpage() =>
        subPage;
    public string GetColor() =>
        color;
    public string GetSubColor() =>
        subColor;
    public FmcFunc GetChannel() =>
        channel;
}
