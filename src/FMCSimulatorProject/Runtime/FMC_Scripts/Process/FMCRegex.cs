/*
 * Matches keypad text against regular expressions for FMC input. Per-channel patterns come from
 * FMCRegularExpression assets loaded from Resources on Awake and reloaded on F12. GetChannelRegex
 * and GetChannelSeparators return the pattern or separator types of the first asset listing a
 * channel. A fixed table maps general patterns such as airports, runways or flight levels to
 * FMCDataType. GetMatchingFMCDataTypeForString classifies a whole string by the first table entry
 * it matches in full.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using static FMCInputProcessor;

/// <summary>
/// Immutable pair of a pattern and the data type it identifies.
/// </summary>
public sealed class FMCRegexToFMCTypeTable
{
    public readonly string regex;
    public readonly FMCDataType dataType;
    public FMCRegexToFMCTypeTable(string reg, FMCDataType _type)
    {
        regex = reg;
        dataType = _type;
    }
}

public class FMCRegex : MonoBehaviour
{
    public static FMCRegex instance;

    /// <summary>
    /// Unity does not serialize static fields, so this starts empty and holds only what Awake or
    /// the F12 reload loads. Until then the channel lookups return null.
    /// </summary>
    [SerializeField] static FMCRegularExpression[]
        DataChannelRegex = new FMCRegularExpression[0];

    /// <summary>
    /// Logs the keypad text and the matched pattern, then returns that pattern; null when no loaded
    /// asset lists the channel.
    /// </summary>
    public string GetChannelRegex(FMCLRButton.FmcFunc _ch)
    {
        foreach (var expression in DataChannelRegex)
        {
            foreach (var fmcChannel in expression.GetDataChannels())
            {
                if (_ch == fmcChannel)
                {
                    Debug.Log(System.DateTime.Now.ToString() +
                        " input testing: " + FMCScreenRenderer.Instance.GetKeypadText() +
                        " against " + expression.GetRegularExpression() +
                        " in channel " + fmcChannel.ToString());

                    return expression.GetRegularExpression();
                }
            }
        }
        return null;
    }

    public static FMCDataType[]
        GetChannelSeparators(FMCLRButton.FmcFunc _ch)
    {
        foreach (FMCRegularExpression expression in DataChannelRegex)
        {
            foreach (FMCLRButton.FmcFunc fmcChannel in expression.GetDataChannels())
            {
                if (_ch == fmcChannel)
                {
                    return expression.GetSeparatorTypes();
                }
            }
        }
        return null;
    }
    #region regularExpressions

    public static string _airportRegex = "[A-Z]{4}";
    public static string _IntRegex = "[0-9]{1,5}";
    public static string _freqRegex = "[0-9]{3}\\.[0-9]{2,3}";
    public static string _floatRegex = "-?[0-9]{1,3}\\.[0-9]{1,2}";
    public static string _rwyRegex = "(RWY)?[0-9]{2}[LRC]?";
    public static string _navAidRegex = "[A-Za-z]{3}";
    public static string _airlineIDRegex = "[A-Z]{2}";
    public static string _THSRegex = "(UP|DN)[0-9]\\.[0-9]";
    public static string _FlightLevelRegex = "FL[0-9]{3}";

    /// <summary>
    /// Order decides ties: "27" is classed as Int before Runway is tried, "27L" as Runway, and
    /// "118.50" as Frequency before Float.
    /// </summary>
    public static FMCRegexToFMCTypeTable[] GetSeparationExpressionsTable =
    {
        new FMCRegexToFMCTypeTable(_airportRegex ,         FMCDataType.Airport),
        new FMCRegexToFMCTypeTable(_IntRegex,              FMCDataType.Int),
        new FMCRegexToFMCTypeTable(_freqRegex,             FMCDataType.Frequency),
        new FMCRegexToFMCTypeTable(_floatRegex,            FMCDataType.Float),
        new FMCRegexToFMCTypeTable(_rwyRegex,              FMCDataType.Runway),
        new FMCRegexToFMCTypeTable(_navAidRegex,           FMCDataType.NavAid),
        new FMCRegexToFMCTypeTable(_airlineIDRegex,        FMCDataType.AirlineID),
        new FMCRegexToFMCTypeTable(_THSRegex,              FMCDataType.THS),
        new FMCRegexToFMCTypeTable(_FlightLevelRegex,      FMCDataType.Flightlevel)
    };

    void Awake()
    {
        DataChannelRegex = Resources.LoadAll<FMCRegularExpression>("Self Load/FMC Regular Expressions/Regular Expressions/");
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F12))
            DataChannelRegex = Resources.LoadAll<FMCRegularExpression>("Self Load/FMC Regular Expressions/Regular Expressions/");
    }

    #endregion
    #region method
    public bool CheckValidRead(string test, FMCLRButton.FmcFunc _channel)
    {
        // The pattern is used as stored with no anchors added, so unless it carries ^ and $ a
        // match anywhere in the text passes. A channel without a pattern gives null, for which
        // Regex.Match throws ArgumentNullException.
        string d = GetChannelRegex(_channel);
        return Regex.Match(test, d).Success;
    }
    public static FMCDataType GetMatchingFMCDataTypeForString(string st, out string regex)
    {
        foreach (var pair in GetSeparationExpressionsTable)
        {
            // Anchored so the whole string must match; "ABC" fails the four-letter airport pattern
            // and is classed NavAid.
            if (Regex.Match(st, "^" + pair.regex + "$").Success)
            {
                // Scans the same table in the same order, so it returns this entry's pattern.
                regex = GetRegularExpressionForString(st);
                return pair.dataType;
            }
        }
        // No entry matched: type None and an empty pattern.
        regex = "";
        return FMCDataType.None;
    }
    #endregion
    public static string GetRegularExpressionForString(string _string)
    {
        foreach (var pair in GetSeparationExpressionsTable)
        {
            if (Regex.Match(_string, "^" + pair.regex + "$").Success)
            {
                return pair.regex;
            }
        }
        return "";
    }
}
