/*
 * Base of the scene tests. xUnit creates a new instance for each test, so each test gets a new
 * FMCScene, which Dispose unloads. The helpers read static singletons, so the tests are not run in
 * parallel.
 */
using System;
using Xunit;
using static FMCLRButton;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs on a fresh scene that the example builds, typing lines as a user does.</summary>
public abstract class FMCSceneTest : IDisposable
{
    readonly FMCScene scene = new FMCScene();

    public void Dispose() => scene.Unload();

    protected string[] Enter(string line)
    {
        scene.Enter(line);
        // Index 0 is the title; rows then alternate between row titles and data.
        return scene.Screen().Split(Environment.NewLine);
    }

    protected static string Keypad => FMCScreenRenderer.Instance.GetKeypadText();

    protected static string Title => FMCScreenRenderer.Instance.GetTitleLine();

    protected static string Data(FMCLRSide side) => FMCScreenUIElement.GetUIReader(side).GetSubText();

    protected static FMCFlightplanProfile Flightplan => GlobalFlightData.Instance._flightplanProfile;

    protected static FMCDatabase Database => FMCDataRelay.instance.GetSelectedFMCDatabase();
}
