/*
 * Exposes the most recently awakened physical FMC screen through a static Instance.
 */
using UnityEngine;

public class FMCPhysicalScreen : MonoBehaviour
{
    public static FMCPhysicalScreen Instance;

    void Awake() =>
        Instance = this;
}
