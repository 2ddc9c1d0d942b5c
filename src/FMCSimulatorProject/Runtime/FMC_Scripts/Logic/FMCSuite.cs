using UnityEngine;

/// <summary>
/// A group of FMC pages.
/// </summary>
[CreateAssetMenu(fileName = "FMCSuite", menuName = "FMC/Pages/FMCSuite")]
public class FMCSuite : ScriptableObject { }
