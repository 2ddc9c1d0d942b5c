using System;
using UnityEngine;

[Serializable]
public class FMCCameraFocusSettings { }

/// <summary>
/// Focuses the camera on the FMC when it is clicked; Escape resets the focus.
/// </summary>
public class FMCCameraFocus : MonoBehaviour
{
    public static event Action<FMCCameraFocusSettings> OnFMCFocused;
    public static event Action OnFMCFocusReset;

    [SerializeField] FMCCameraFocusSettings settings = new FMCCameraFocusSettings();

    void OnMouseDown() =>
        OnFMCFocused?.Invoke(settings);

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            OnFMCFocusReset?.Invoke();
    }
}
