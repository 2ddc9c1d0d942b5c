using UnityEngine;

/// <summary>
/// A key of the FMC with a title and a description for its tooltip.
/// </summary>
public class FMCUIButton : FMCButton
{
    [SerializeField] string buttonTitle = "";
    [SerializeField] string buttonDescription = "";

    protected virtual void Awake() { }
    protected virtual void Start() { }
    protected virtual void OnDestroy() { }

    public void SetButtonTitle(string title) =>
        buttonTitle = title;

    public void SetButtonDescription(string description) =>
        buttonDescription = description;
}
