/*
 * Static relay raising OnInputDepartureArrivalAirports with two strings; with no subscribers the
 * call does nothing.
 */
using System;
using UnityEngine;

public class FMCEventManager : MonoBehaviour
{
    public static event Action<string, string> OnInputDepartureArrivalAirports;
    public static void CallOnInputDepartureArrivalAirports(string x, string y)
    {
        OnInputDepartureArrivalAirports?.Invoke(x, y);
    }
}
