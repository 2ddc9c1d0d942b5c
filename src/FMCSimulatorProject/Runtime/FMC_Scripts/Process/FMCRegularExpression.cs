using UnityEngine;
using static FMCInputProcessor;

/// <summary>
/// The format of the data channels that it names, and the data types that separate an entry into fragments.
/// </summary>
[CreateAssetMenu(fileName = "FMCRegularExpression", menuName = "FMC/FMCRegularExpression")]
public class FMCRegularExpression : ScriptableObject
{
    [SerializeField] FMCLRButton.FmcFunc[] dataChannels = new FMCLRButton.FmcFunc[0];
    [SerializeField] string regularExpression = "";
    [SerializeField] FMCDataType[] separatorTypes = new FMCDataType[0];

    public FMCLRButton.FmcFunc[] GetDataChannels() =>
        dataChannels;
    public string GetRegularExpression() =>
        regularExpression;
    public FMCDataType[] GetSeparatorTypes() =>
        separatorTypes;
}
