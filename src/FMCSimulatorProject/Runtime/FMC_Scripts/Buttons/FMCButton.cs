using UnityEngine;

/// <summary>
/// A key of the FMC: a click on its collider performs it.
/// </summary>
public class FMCButton : MonoBehaviour
{
    public virtual void PerformClick()
    {
        Debug.Log(name + " pressed.");
    }

    void OnMouseDown() =>
        PerformClick();
}
