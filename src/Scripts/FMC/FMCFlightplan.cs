/*
 * Takes the airport database's answers and ignores failures. On success, it writes the airports
 * into GlobalFlightData's flight plan profile and shows the value on the reader of the queried
 * channel. A FROM/TO answer stores both airports and raises an event, while other channels show
 * only the first string.
 */
using UnityEngine;
using static FMCLRButton;

/// <summary>
/// The flight plan: applies the airport database's answers for FROM/TO, ALTN and the departure runway.
/// </summary>
public class FMCFlightplan : MonoBehaviour, IFMCQuerier
{
    public static FMCFlightplan instance;

    void Awake() =>
        instance = this;

    public string GetDepartureAirportICAO() =>
        GlobalFlightData.Instance._flightplanProfile._departureAirport;

    public string GetArrivalAirportICAO() =>
        GlobalFlightData.Instance._flightplanProfile._arrivalAirport;

    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
        // A failure has already put an error in the scratchpad, so nothing is changed here.
        if (result.result != FMCQueryResult.FMCQueryResultEnum.Success)
            return;

        string[] queried = result._requestForThisResult.queriedStrings;
        FmcFunc channel = result._requestForThisResult.settings.channel;
        // Found by channel among the current page's readers, so the page that queried must still
        // be loaded.
        FMCScreenUIElement reader = FMCScreenRenderer.Instance.GetButtonUIReader(channel);

        if (channel == FmcFunc.Set_Departure_Arrival)
        {
            FMCFlightplanProfile profile = GlobalFlightData.Instance._flightplanProfile;
            profile._departureAirport = queried[0];
            profile._arrivalAirport = queried[1];
            // For ["EGLL", "LFPG"] this shows "EGLL/LFPG", saves it under the channel and clears
            // the scratchpad.
            reader.SetSubTextAndClear(queried[0] + "/" + queried[1]);
            // Raised after the profile is written, so listeners see the new airports.
            FMCEventManager.CallOnInputDepartureArrivalAirports(queried[0], queried[1]);
            return;
        }
        // A departure runway changes only the reader and the database, not the profile.
        if (channel == FmcFunc.Set_AlternateAirport)
            GlobalFlightData.Instance._flightplanProfile._alternateAirport = queried[0];

        // ALTN airport or departure runway
        reader.SetSubTextAndClear(queried[0]);
    }
}
