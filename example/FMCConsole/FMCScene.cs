// The host's part of the scene, which Unity would load: builds the FMC's objects in code, sets their
// serialized fields, sends Awake then Start, then clicks and presses keys and sends one frame of Update a line.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static FMCLRButton;

/// <summary>
/// The FMC object holds every singleton component. SendMessage calls them in AddComponent order, so
/// the order of the lines below decides which Awake and Start run first.
/// </summary>
public class FMCScene
{
    /// <summary>
    /// Every created object, in creation order. Send walks this list, so the FMC object receives
    /// each message before the readers and keys.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Maps a clickable name to its object, and a later Add with the same key replaces it. "FOCUS"
    /// sends OnMouseDown to every component of the FMC object, including FMCCameraFocus.
    /// </summary>
    readonly Dictionary<string, GameObject> keys = new Dictionary<string, GameObject>();

    public FMCScene()
    {
        GameObject fmc = Add("FMC", "FOCUS");
        fmc.AddComponent<FMCScreenRenderer>();
        // The page manager's Start resets the readers before the controller's Start loads the start page.
        fmc.AddComponent<FMCPageManager>();
        Set(fmc.AddComponent<FMCController>(), "{'startPage': 'INIT A'}");
        fmc.AddComponent<FMCRegex>();
        fmc.AddComponent<FMCDataRelay>();
        fmc.AddComponent<FMCDataWriter>();
        fmc.AddComponent<FMCFlightplan>();
        fmc.AddComponent<GlobalFlightData>();
        fmc.AddComponent<AirportsDB>();
        Set(fmc.AddComponent<FMCDualValidation>(), "{'maxInputCount': 2, " +
            "'channels': ['Set_Departure_Arrival', 'Set_Departure_Arrival'], 'validationFMCDataType': ['Airport', 'Airport']}");
        fmc.AddComponent<FMCPhysicalScreen>();
        fmc.AddComponent<FMCCameraFocus>();

        // Twelve passes, L1 to R6, which needs the R sides to follow the L sides in the enum.
        // Screen relies on the same order through side + 6.
        for (FMCLRSide side = FMCLRSide.L1; side <= FMCLRSide.R6; side++)
        {
            // The doubled braces give literal JSON braces. The side goes in by its enum name, and
            // readers get no key, so they cannot be clicked.
            Set(Add("Reader " + side).AddComponent<FMCScreenUIElement>(), $"{{'ButtonLRSide': '{side}'}}");
            // Line keys are keyed by side name, so the word "L1" clicks that line key and cannot
            // be typed as text.
            Set(Add(side.ToString(), side.ToString()).AddComponent<FMCLRButton>(), $"{{'fMCLRSide': '{side}'}}");
        }
        // Each character becomes a numpad key named by itself.
        foreach (char character in "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789/.-")
            Add(character.ToString(), character.ToString()).AddComponent<FMCNumpad>().character = character.ToString();
        // Enter splits on spaces, so a space can only be typed with the word SP.
        Add("SP", "SP").AddComponent<FMCNumpad>().character = " ";

        Set(Add("INIT", "INIT").AddComponent<FMCPageLoaderButton>(), "{'targetFMCPage': 'INIT A'}");
        Set(Add("PERF", "PERF").AddComponent<FMCPageLoaderButton>(), "{'targetFMCPage': 'PERF TAKE OFF'}");
        Set(Add("F-PLN", "F-PLN").AddComponent<FMCPageLoaderButton>(), "{'targetFMCPage': 'F-PLN'}");
        // NEXT keeps the default flipDir; only PREV overrides it.
        Add("NEXT", "NEXT").AddComponent<FMCNextPrevButton>();
        Set(Add("PREV", "PREV").AddComponent<FMCNextPrevButton>(), "{'flipDir': 'Prev'}");
        Add("CLR", "CLR").AddComponent<FMCClearButton>();

        // Every object's Awake finishes before any Start, so Start code can rely on Instance
        // fields and the static reader list.
        Send("Awake");
        Send("Start");
    }

    /// <summary>
    /// Without a key, the object is sent messages but cannot be clicked by name.
    /// </summary>
    GameObject Add(string name, string key = null)
    {
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        if (key != null) keys[key] = gameObject;
        return gameObject;
    }

    /// <summary>
    /// Single quotes become double quotes, so the JSON can be written without escapes, and no value
    /// may contain an apostrophe.
    /// </summary>
    static void Set(Component component, string json) =>
        JsonUtility.FromJsonOverwrite(json.Replace('\'', '"'), component);

    void Send(string message)
    {
        foreach (GameObject gameObject in objects)
            gameObject.SendMessage(message);
    }

    /// <summary>
    /// One frame: each word is a key that is clicked (F12 and ESC are pressed), or else text typed on the numpad.
    /// </summary>
    public void Enter(string line)
    {
        // Repeated spaces are dropped. An empty line clicks nothing but still runs one Update
        // frame.
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Whole-word keys win over typing. "EGLL/LFPG" is not a key, so E, G, L, L, /, L, F, P
            // and G are clicked in turn. Lowercase "init" misses the key INIT and is typed as I,
            // N, I, T.
            if (word == "F12" || word == "ESC")
                Input.PressKey(word == "F12" ? KeyCode.F12 : KeyCode.Escape);
            else if (keys.ContainsKey(word))
                keys[word].SendMessage("OnMouseDown");
            else foreach (char character in word.ToUpperInvariant())
                if (keys.TryGetValue(character.ToString(), out GameObject key))
                    key.SendMessage("OnMouseDown");
        }
        // Update runs once, after every click of the line, so FMCCameraFocus sees the Escape
        // pressed above in this same frame.
        Send("Update");
        // Releases the pressed keys, so GetKeyDown is true for one frame only.
        Input.EndFrame();
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder(FMCScreenRenderer.Instance.GetTitleLine()).AppendLine();
        for (FMCLRSide side = FMCLRSide.L1; side <= FMCLRSide.L6; side++)
        {
            FMCScreenUIElement left = FMCScreenUIElement.GetUIReader(side), right = FMCScreenUIElement.GetUIReader(side + 6);
            // The left text is padded to 12 columns and the right text is right-aligned in 12.
            // Longer texts are not cut and widen the row.
            screen.AppendLine($"{left.GetMainText(),-12}{right.GetMainText(),12}");
            screen.AppendLine($"{left.GetSubText(),-12}{right.GetSubText(),12}");
        }
        // The scratchpad is shown in brackets, so an empty one shows as "[]".
        return screen.Append('[').Append(FMCScreenRenderer.Instance.GetKeypadText()).Append(']').ToString();
    }

    /// <summary>
    /// Readers remove themselves from the static Readers list here.
    /// </summary>
    public void Unload() =>
        Send("OnDestroy");
}
