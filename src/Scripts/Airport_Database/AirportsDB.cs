using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The airport database: verifies the airports and runways that the FMC's pages query.
/// </summary>
public class AirportsDB : MonoBehaviour
{
    public static AirportsDB Instance;
    public static event Action<FMCQueryResult> OnFMCQuerySuccess;

    FMCAirport[] airports;

    void Awake()
    {
        Instance = this;
        airports = Resources.LoadAll<FMCAirport>("Airports/");
    }

    FMCAirport GetAirport(string ICAO) =>
        airports.FirstOrDefault(airport => airport.ICAO == ICAO);

    /// <summary>
    /// Airports: every queried ICAO is known. Runways: the runway belongs to the queried airport,
    /// or to the flight plan's departure airport when only the runway is given.
    /// </summary>
    public void VerifyData(FMCQueryRequest request)
    {
        string[] queried = request.queriedStrings;
        bool verified;
        if (request.settings.queryType == FMCQuerySettings.QueryType.Airport)
            verified = queried.All(ICAO => GetAirport(ICAO) != null);
        else
        {
            FMCAirport airport = GetAirport(queried.Length > 1 ? queried[1] : FMCFlightplan.instance.GetDepartureAirportICAO());
            verified = airport != null && airport.runways.Contains(queried[0]);
        }
        Debug.Log($"Airport database query {string.Join(", ", queried)}: {(verified ? "found" : "not found")}.");

        FMCQueryResult result = new FMCQueryResult(verified ?
            FMCQueryResult.FMCQueryResultEnum.Success : FMCQueryResult.FMCQueryResultEnum.Failure, request);
        if (!verified)
            FMCScreenRenderer.Instance.ThrowFMCError("NOT IN DATABASE.");

        request.querier.OnFMCDataInputQuerySuccess(result);
        if (!verified || OnFMCQuerySuccess == null)
            return;

        // The querier has had its answer already.
        foreach (Action<FMCQueryResult> listener in OnFMCQuerySuccess.GetInvocationList())
        {
            if (listener.Target != request.querier)
                listener(result);
        }
    }
}
