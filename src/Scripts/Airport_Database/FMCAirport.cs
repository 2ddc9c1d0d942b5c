using UnityEngine;

/// <summary>
/// An airport of the airport database: its ICAO code and runways.
/// </summary>
[CreateAssetMenu(fileName = "FMCAirport", menuName = "FMC/Airports/FMCAirport")]
public class FMCAirport : ScriptableObject
{
    public string ICAO = "";
    public string[] runways = new string[0];
}
