/*
 * Holds the flight's data: a static Instance set in Awake and two serializable profiles of public
 * fields. Other code writes these through the setters or directly, as FMCFlightplan does with the
 * airports.
 */
using System;
using UnityEngine;

/// <summary>
/// The flight's data, as the FMC's pages set it.
/// </summary>
public class GlobalFlightData : MonoBehaviour
{
    public static GlobalFlightData Instance;

    public int _COST_INDEX;
    /// <summary>
    /// Both profiles are created with the component, so they are never null. Strings start as ""
    /// and numbers as 0 until set.
    /// </summary>
    public FMCFlightplanProfile _flightplanProfile = new FMCFlightplanProfile();
    public FMCAircraftProfile _aircraftProfile = new FMCAircraftProfile();

    void Awake() =>
        Instance = this;
}

[Serializable]
public class FMCFlightplanProfile
{
    public string _flightNumber = "";
    public string _departureAirport = "", _arrivalAirport = "", _alternateAirport = "";
    public string _coRouteID = "", _altCoRouteID = "";
    public float _blockFuel, _taxiFuel;

    /// <summary>
    /// Overwrites FROM/TO together with the route id.
    /// </summary>
    public void SetCoRouteID(string id, string departure, string arrival)
    {
        _coRouteID = id;
        _departureAirport = departure;
        _arrivalAirport = arrival;
    }

    public void SetAltCoRouteID(string id, string destination, string alternate)
    {
        _altCoRouteID = id;
        _alternateAirport = alternate;
    }

    public void SetBlockFuel(float fuel) =>
        _blockFuel = fuel;

    public void SetTaxiFuel(float fuel) =>
        _taxiFuel = fuel;
}

[Serializable]
public class FMCAircraftProfile
{
    /// <summary>
    /// Speeds and flex temperature stay 0 until set.
    /// </summary>
    public int _V1, _VR, _V2, _flexTemp;

    public void Set_V1(int speed) =>
        _V1 = speed;
    public void Set_VR(int speed) =>
        _VR = speed;
    public void Set_V2(int speed) =>
        _V2 = speed;
    public void SetFlexTemp(int temperature) =>
        _flexTemp = temperature;
}
