/*
 * Applies values entered on FMC line-select channels to the flight. It listens to
 * FMCInputProcessor.OnDataProcessComplete and, per channel, either parses keypad or processed text
 * into GlobalFlightData and echoes it through the input's reader, or sends airport and runway
 * strings to AirportsDB.Instance.VerifyData. Results raised on AirportsDB.OnFMCQuerySuccess come
 * back into OnFMCDataInputQuerySuccess, which finishes the two-step channels: a successful FROM/TO
 * query clears the departure runway, and a successful ALTN/CO RTE query is checked and stored by
 * WriteToAlternateCORTE. Many cases read the shared FMCScreenRenderer keypad text rather than the
 * processed input.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class FMCDataWriter : MonoBehaviour, IFMCQuerier
{
    /// <summary>
    /// Static events keep a reference to these handlers, so each subscription is paired with a
    /// removal in OnDestroy; without it a destroyed component would keep receiving calls.
    /// </summary>
    private void Start()
    {
        FMCInputProcessor.OnDataProcessComplete += WriteDataToFlight;
        AirportsDB.OnFMCQuerySuccess += OnFMCDataInputQuerySuccess;
    }

    private void OnDestroy()
    {
        FMCInputProcessor.OnDataProcessComplete -= WriteDataToFlight;
        AirportsDB.OnFMCQuerySuccess -= OnFMCDataInputQuerySuccess;
    }

    /// <summary>
    /// Dispatches on the channel of the processed input. Cases that parse numbers do so before
    /// touching the display, so text rejected by int.Parse or float.Parse throws and leaves the
    /// keypad and stored data unchanged.
    /// </summary>
    protected virtual void WriteDataToFlight(FMCProcessedInformation _input)
    {
        FMCLRButton.FmcFunc channel = _input.GetFMCChannel();

        IFMCQuerier flightplan = FMCFlightplan.instance;

        switch (channel)
        {
            case FMCLRButton.FmcFunc.Set_Departure_Arrival:
                // Every fragment of the Airport-typed group goes out in one verification request;
                // nothing is stored here, the result arrives later through the query handler.
                string[] fromToInput    = _input.GetGroupByDataType(FMCInputProcessor.FMCDataType.Airport).GetAllStringsFromAllFragments();
                AirportsDB.Instance.VerifyData(new FMCQueryRequest(FMCFlightplan.instance, FMCQuerySettings.GetAirportsInputSettings(), fromToInput));
                Debug.Log("Verification request sent for DEP/RR airports...");
                break;

            case FMCLRButton.FmcFunc.Set_CostIndex:
                // Takes only the first fragment of the Int group; an entry of 45 stores 45 as the
                // cost index and shows 45.
                int cost_index = int.Parse(_input.GetGroupByDataType(FMCInputProcessor.FMCDataType.Int).processedInputs[0]._inputString);

                GlobalFlightData.Instance._COST_INDEX = cost_index;

                _input.GetFMCReader().SetSubTextAndClear(cost_index.ToString());
                Debug.Log("CI set to :" + cost_index.ToString());
                break;

            case FMCLRButton.FmcFunc.Set_FlightNumber:
                // Read straight from the keypad and stored unchanged, with no length or format
                // check.
                string flightNumber = FMCScreenRenderer.Instance.GetKeypadText();

                GlobalFlightData.Instance._flightplanProfile._flightNumber = flightNumber;
                _input.GetFMCReader().SetSubTextAndClear(flightNumber);
                Debug.Log("FLT NBR SET TO: " + flightNumber);
                break;

            case FMCLRButton.FmcFunc.Set_Cruise_Temp:
                // Cruise temperature, like TROPO, ZFW/ZFWCG, the time and FOB entries, transition
                // altitude, flaps/THS, engine-out acceleration and the two SID cases below, is
                // only echoed to the display; no flight data field is written.
                string cruiseTemp = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(cruiseTemp);
                Debug.Log("CRZ SET TO: " + cruiseTemp);
                break;

            case FMCLRButton.FmcFunc.Set_GroundTemp:
                // Going through int normalises the text before display: +05 is shown as 5 and -07
                // as -7. The parsed value is not stored.
                int groundTemp = int.Parse(FMCScreenRenderer.Instance.GetKeypadText());

                _input.GetFMCReader().SetSubTextAndClear(groundTemp.ToString());
                Debug.Log("GND_T SET TO: " + groundTemp.ToString());
                break;

            case FMCLRButton.FmcFunc.Set_TROPO:
                string TROPO = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(TROPO);
                Debug.Log("TROPO SET TO: " + TROPO);
                break;

            case FMCLRButton.FmcFunc.Set_CoRoute:
                WriteToCORoute(_input);
                break;

            case FMCLRButton.FmcFunc.Set_AlternateAirport:
                string inputString = FMCScreenRenderer.Instance.GetKeypadText();
                // The keypad text is sent as one airport string in Input mode with the flight plan
                // as querier; OnFMCDataInputQuerySuccess below takes no action for this channel.
                AirportsDB.Instance.VerifyData(new FMCQueryRequest(flightplan, new FMCQuerySettings(FMCLRButton.FmcFunc.Set_AlternateAirport, FMCQuerySettings.QueryMode.Input, FMCQuerySettings.QueryType.Airport), new string[] { inputString }));
                break;

            case FMCLRButton.FmcFunc.Set_ALTN_CORTE:
                // The patterns are unanchored, so an eight-letter run is also split into two
                // four-letter airport matches.
                string airportRegex = @"[A-Z]{4}";
                string IDRegex      = @"[A-Z]{8}";

                // Uses the raw keypad text held by the first fragment of the first group, not the
                // split fragment strings.
                string copy = _input.fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment.insertedKeypad;

                Debug.Log("ALTN/CO RTE raw: " + copy);

                // Needs at least three four-letter matches, or the indexing here and in the loop
                // throws. Example: LFPG/EGLLLFPG yields LFPG, EGLL and LFPG.
                MatchCollection matches = Regex.Matches(copy, airportRegex);
                string matchString1 = matches[0].Value;
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} Airport 1 as: \"{1}\"", matches.Count, matchString1));
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} Airport 2 as: \"{1}\"", matches.Count, matches[1].Value));
                Debug.Log(String.Format("ALTN/CO RTE matches: {0} Airport 3 as: \"{1}\"", matches.Count, matches[2].Value));

                // The first three matches keep their order; WriteToAlternateCORTE later requires
                // index 0 to equal index 2 and joins indices 1 and 2 into the route ID.
                string[] allAirports = new string[3];
                for (int i = 0; i < allAirports.Length; i++)
                {
                    allAirports[i] = matches[i].Value;
                }

                foreach (string airport in allAirports)
                {
                    Debug.Log("Sorted CO RTE airport string: " + airport);
                }

                matches = Regex.Matches(copy, IDRegex);
                
                // Needs at least one run of eight capitals, or matches[0] throws; the example
                // above gives EGLLLFPG.
                string matchString2 = matches[0].Value;

                Debug.Log(String.Format("ALTN/CO RTE matches: {0} ID(s) as: \"{1}\"", matches.Count, matchString2));

                FMCQuerySettings settings       = new FMCQuerySettings(_input.GetFMCChannel(), FMCQuerySettings.QueryMode.Input, FMCQuerySettings.QueryType.Airport);               
                // This writer is the querier, and the settings carry the ALTN/CO RTE channel so
                // the successful result is routed to WriteToAlternateCORTE.
                FMCQueryRequest  queryRequest   = new FMCQueryRequest(this, settings, allAirports);

                AirportsDB.Instance.VerifyData(queryRequest);
                break;

            case FMCLRButton.FmcFunc.Set_Block_Fuel:
                string fuel = FMCScreenRenderer.Instance.GetKeypadText();
                // The parsed value is stored but the typed text is displayed, so 12.50 is stored
                // as 12.5 and shown as 12.50; float.Parse follows the current culture's decimal
                // separator.
                float blockFuel = float.Parse(fuel);

                GlobalFlightData.Instance._flightplanProfile.SetBlockFuel(blockFuel);
                _input.GetFMCReader().SetSubTextAndClear(fuel);
                Debug.Log("BLK SET TO: " + fuel);
                break;

            case FMCLRButton.FmcFunc.Set_ZFW_ZFWCG:
                string ZFW_ZFWCG = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(ZFW_ZFWCG);
                Debug.Log("ZFWCG SET TO: " + ZFW_ZFWCG);
                break;

            case FMCLRButton.FmcFunc.Set_Taxi_Fuel:
                string taxi_fuel = FMCScreenRenderer.Instance.GetKeypadText();  
                float taxiFuel = float.Parse(taxi_fuel);

                GlobalFlightData.Instance._flightplanProfile.SetTaxiFuel(taxiFuel);
                _input.GetFMCReader().SetSubTextAndClear(taxi_fuel);
                Debug.Log("TXFUEL SET TO: " + taxi_fuel);
                break;

            case FMCLRButton.FmcFunc.Set_ALTN_Time:
                string ALTTIME = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(ALTTIME);
                Debug.Log("ALTTIME SET TO: " + ALTTIME);
                break;

            case FMCLRButton.FmcFunc.Set_FINAL_Time:
                string FINALTIME = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(FINALTIME);
                Debug.Log("FINALTIME SET TO: " + FINALTIME);
                break;

            case FMCLRButton.FmcFunc.Set_MIN_DEST_FOB:
                string MINDESTFOB = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(MINDESTFOB);
                Debug.Log("MINDESTFOB SET TO: " + MINDESTFOB);
                break;

            case FMCLRButton.FmcFunc.Set_V1:
                string v1 = FMCScreenRenderer.Instance.GetKeypadText();
                // V1, VR and V2 each parse before displaying, so a non-integer entry throws before
                // the display or aircraft profile changes.
                int V1 = int.Parse(v1);

                _input.GetFMCReader().SetSubTextAndClear(v1);
                GlobalFlightData.Instance._aircraftProfile.Set_V1(V1);
                Debug.Log("V1 SET TO: " + v1);
                break;

            case FMCLRButton.FmcFunc.Set_Vr:
                string vR = FMCScreenRenderer.Instance.GetKeypadText();
                int VR = int.Parse(vR);

                _input.GetFMCReader().SetSubTextAndClear(vR);
                GlobalFlightData.Instance._aircraftProfile.Set_VR(VR);
                Debug.Log("VR SET TO: " + vR);
                break;

            case FMCLRButton.FmcFunc.Set_V2:
                string v2 = FMCScreenRenderer.Instance.GetKeypadText();
                int V2 = int.Parse(v2);

                _input.GetFMCReader().SetSubTextAndClear(v2);
                GlobalFlightData.Instance._aircraftProfile.Set_V2(V2);
                Debug.Log("V2 SET TO: " + v2);
                break;

            case FMCLRButton.FmcFunc.Set_TransitionAltitude:
                string TA = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(TA);
                Debug.Log("TA SET TO: " + TA);
                break;

            case FMCLRButton.FmcFunc.Set_Flaps_THS:
                string FLAPSTHS = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(FLAPSTHS);
                Debug.Log("FLAPSTHS SET TO: " + FLAPSTHS);
                break;

            case FMCLRButton.FmcFunc.Set_FlexTemp:
                string FLXTEMP = FMCScreenRenderer.Instance.GetKeypadText();
                int flexTemp = int.Parse(FLXTEMP);

                _input.GetFMCReader().SetSubTextAndClear(FLXTEMP);
                GlobalFlightData.Instance._aircraftProfile.SetFlexTemp(flexTemp);
                Debug.Log("FLXTEMP SET TO: " + FLXTEMP);
                break;

            case FMCLRButton.FmcFunc.Set_EngineOutACC:
                string ENGOUTACC = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(ENGOUTACC);
                Debug.Log("ENGOUTACC SET TO: " + ENGOUTACC);
                break;

            case FMCLRButton.FmcFunc.Set_Runway:
                WriteToDepartureRunway(_input);
                break;

                case FMCLRButton.FmcFunc.Set_DEP_SID:
                var DEP_SID = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(DEP_SID);
                Debug.Log("DEP_RWY SET TO: " + DEP_SID);
                    break;

                case FMCLRButton.FmcFunc.Set_DEP_SID_TRANS:
                var SID_TRANS = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(SID_TRANS);
                Debug.Log("SID_TRANS SET TO: " + SID_TRANS);
                break;

            case FMCLRButton.FmcFunc.Set_Trip_Time:
                string TRIPTIME = FMCScreenRenderer.Instance.GetKeypadText();

                _input.GetFMCReader().SetSubTextAndClear(TRIPTIME);
                Debug.Log("TRIPTIME SET TO: " + TRIPTIME);
                break;
        }
    }

    /// <summary>
    /// Null erases the stored CO RTE data in the selected FMC database instead of writing.
    /// Otherwise the first group must hold at least two strings, the first equal to the flight
    /// plan's departure ICAO and the second to its arrival ICAO. Example: EGLL and LFPG with a plan
    /// from EGLL to LFPG give the ID EGLLLFPG, stored with both airports and shown on the reader;
    /// any mismatch shows INVALID CO ROUTE. and stores nothing.
    /// </summary>
    protected virtual void WriteToCORoute(FMCProcessedInformation _input)
    {
        if(_input == null)
        {
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FMCLRButton.FmcFunc.Set_CoRoute);
            return;
        }
        string[] coRouteInut    = _input.fMCProcessedinputGroups[0].GetAllStringsFromAllFragments();
        string depICAO          = FMCFlightplan.instance.GetDepartureAirportICAO();
        string arrICAO          = FMCFlightplan.instance.GetArrivalAirportICAO();

        bool depMatch           = depICAO == coRouteInut[0];
        bool arrMatch           = arrICAO == coRouteInut[1];

        if (depMatch && arrMatch)
        {
            Debug.Log("FMC: VALID CO ROUTE!");

            string IDConcat         = coRouteInut[0] + coRouteInut[1];
            Debug.Log("Set Co-Route ID to: " + IDConcat + ".");

            Debug.Log("CO_RTE SET TO: " + IDConcat);

            _input.GetFMCReader().SetSubTextAndClear(IDConcat);

            GlobalFlightData.Instance._flightplanProfile.SetCoRouteID(IDConcat, coRouteInut[0], coRouteInut[1]);     
            return;     
        }

        FMCScreenRenderer.Instance.ThrowFMCError("INVALID CO ROUTE.");
        Debug.LogError("FMC: **INVALID CO ROUTE INSERTED**");
    }

    /// <summary>
    /// Reached only from a successful Input-mode query on the ALTN/CO RTE channel, reading back the
    /// three strings that were queried. The first and third must match, else DEST/ALTN MISMATCH. is
    /// shown and nothing is stored. Example: LFPG, EGLL, LFPG gives the ID EGLLLFPG and the button
    /// text LFPG / EGLLLFPG.
    /// </summary>
    private void WriteToAlternateCORTE(FMCQueryResult result)
    {
        string[] queriedInputs  = result._requestForThisResult.queriedStrings;

        string altCoRouteID     = queriedInputs[1] + queriedInputs[2];

        if (queriedInputs[0] != queriedInputs[2])
        {
            FMCScreenRenderer.Instance.ThrowFMCError("DEST/ALTN MISMATCH.");
            return;
        }
        
        GlobalFlightData.Instance._flightplanProfile.SetAltCoRouteID(altCoRouteID, queriedInputs[1], queriedInputs[2]);
        FMCScreenRenderer.Instance.GetButtonUIReader(FMCLRButton.FmcFunc.Set_ALTN_CORTE).SetSubTextAndClear(queriedInputs[2] + " / " + altCoRouteID);

        UnityEngine.Debug.Log("Applied ALT CO RTE. DEP: " + queriedInputs[1] + " ARR: " + queriedInputs[2] + ", ID: " + altCoRouteID);
    }

    /// <summary>
    /// Null erases the stored runway, as done after a FROM/TO change. A runway entry is only
    /// checked when the flight profile's departure airport is non-empty; otherwise DEPARTURE
    /// AIRPORT NOT SET. is shown.
    /// </summary>
    protected virtual void WriteToDepartureRunway(FMCProcessedInformation _input)
    {
        if (_input == null)
        {
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(FMCLRButton.FmcFunc.Set_Runway);
            return;
        }

        IFMCQuerier flightplan = FMCFlightplan.instance;
        string departureRunway      = FMCScreenRenderer.Instance.GetKeypadText();

        if (GlobalFlightData.Instance._flightplanProfile._departureAirport != "")
        {
            Debug.Log("verification request sent for departure runway: " + departureRunway + " from current departure airport: " + GlobalFlightData.Instance._flightplanProfile._departureAirport);
            AirportsDB.Instance.VerifyData(new FMCQueryRequest(FMCFlightplan.instance, FMCQuerySettings.GetDepRunwayInputSettings(FMCLRButton.FmcFunc.Set_Runway), new string[] { departureRunway, GlobalFlightData.Instance._flightplanProfile._departureAirport }));
            
            FMCQueryRequest request = new FMCQueryRequest(flightplan, FMCQuerySettings.GetDepRunwayInputSettings(FMCLRButton.FmcFunc.Set_Runway), new string[] { departureRunway });
            AirportsDB.Instance.VerifyData(request);
            return;
        }

        FMCScreenRenderer.Instance.ThrowFMCError("DEPARTURE AIRPORT NOT SET.");
    }

    /// <summary>
    /// Ignores any result that is not Success and any query not in Input mode. A successful FROM/TO
    /// verification erases the departure runway, since it belonged to the previous departure
    /// airport.
    /// </summary>
    public void OnFMCDataInputQuerySuccess(FMCQueryResult result)
    {
        if (result.result != FMCQueryResult.FMCQueryResultEnum.Success)
        {
            return;
        }

        if(result._requestForThisResult.settings.queryMode == FMCQuerySettings.QueryMode.Input)
        {
            switch (result._requestForThisResult.settings.channel)
            {
                case FMCLRButton.FmcFunc.Set_Departure_Arrival:
                    WriteToDepartureRunway(null);
                    Debug.Log("Cleared departure runway due to FROM/TO override.");
                    break;

                case FMCLRButton.FmcFunc.Set_ALTN_CORTE:
                    WriteToAlternateCORTE(result);

                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// No action is taken for NAVAID results.
    /// </summary>
    public void OnNAVAIDQuerySuccessListener(FMCQueryResult result)
    {

    }
}
