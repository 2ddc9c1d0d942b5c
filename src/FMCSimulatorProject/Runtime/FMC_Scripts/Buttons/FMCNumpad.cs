/*
 * Numpad keys append their character to the shared keypad line. They first clear the line when a
 * deletion mode is pending or when it still shows the incorrect-input message, so the new entry
 * starts fresh.
 */
using UnityEngine;

public class FMCNumpad : FMCUIButton, IFMCFunctional
{
    /// <summary>
    /// Text appended per press; being a string, it may hold more than one character.
    /// </summary>
    public string character = "";
    static FMCNumpad lastPressed;

    protected override void Awake()
    {
        gameObject.AddComponent<BoxCollider>();
    }

    public override void PerformClick()
    {
        base.PerformClick();

        if (FMCClearButton.deletionMode == FMCClearButton.DeletionMode.Entire ||
            FMCClearButton.deletionMode == FMCClearButton.DeletionMode.LR)
            FMCScreenRenderer.Instance.ClearKeypad();


        if (FMCScreenRenderer.Instance.GetKeypadText() == FMCInputManager.GetIncorrectInputMessage())
            FMCScreenRenderer.Instance.ClearKeypad();

        FMCController.Instance.GetFMCRenderer().AppendKeypad(character);
        lastPressed = this;

    }
}

public class FMCNumpadSpecial : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
