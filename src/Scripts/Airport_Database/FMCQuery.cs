/// <summary>
/// What answers an airport database query.
/// </summary>
public interface IFMCQuerier
{
    /// <summary>
    /// AirportsDB.VerifyData calls this on both success and failure, so implementations must check
    /// result.result.
    /// </summary>
    void OnFMCDataInputQuerySuccess(FMCQueryResult result);
}

/// <summary>
/// Read-only once built. channel picks the reader and database slot, and queryType picks the check
/// AirportsDB runs.
/// </summary>
public class FMCQuerySettings
{
    public enum QueryMode
    {
        Input
    }
    public enum QueryType
    {
        Airport, Runway
    }

    public readonly FMCLRButton.FmcFunc channel;
    public readonly QueryMode queryMode;
    public readonly QueryType queryType;

    public FMCQuerySettings(FMCLRButton.FmcFunc _channel, QueryMode _mode, QueryType _type)
    {
        channel = _channel;
        queryMode = _mode;
        queryType = _type;
    }

    /// <summary>
    /// FROM/TO input: every queried ICAO must be a known airport.
    /// </summary>
    public static FMCQuerySettings GetAirportsInputSettings() =>
        new FMCQuerySettings(FMCLRButton.FmcFunc.Set_Departure_Arrival, QueryMode.Input, QueryType.Airport);

    /// <summary>
    /// Runway check: queriedStrings[0] is the runway, and [1] is the airport if given, else the
    /// flight plan's departure airport.
    /// </summary>
    public static FMCQuerySettings GetDepRunwayInputSettings(FMCLRButton.FmcFunc _channel) =>
        new FMCQuerySettings(_channel, QueryMode.Input, QueryType.Runway);
}

public class FMCQueryRequest
{
    public readonly IFMCQuerier querier;
    public readonly FMCQuerySettings settings;
    /// <summary>
    /// For FROM/TO, FMCFlightplan reads [0] and [1], so that request needs two strings.
    /// </summary>
    public readonly string[] queriedStrings;

    public FMCQueryRequest(IFMCQuerier _querier, FMCQuerySettings _settings, string[] _queriedStrings)
    {
        querier = _querier;
        settings = _settings;
        queriedStrings = _queriedStrings;
    }
}

public class FMCQueryResult
{
    public enum FMCQueryResultEnum
    {
        Success, Failure
    }

    public readonly FMCQueryResultEnum result;
    /// <summary>
    /// Keeps the request so the querier can recover the channel and strings from the result alone.
    /// </summary>
    public readonly FMCQueryRequest _requestForThisResult;

    public FMCQueryResult(FMCQueryResultEnum _result, FMCQueryRequest _request)
    {
        result = _result;
        _requestForThisResult = _request;
    }
}
