/*
 * Data-entry tests type key lines into a fresh scene and check four things: the shown fields, the
 * flight plan, the saved database, and the scratchpad messages. Each test starts on INIT 1/2.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;
using static FMCLRButton;

public class DataEntryTests : FMCSceneTest
{
    [Fact]
    public void FromToSetsTheFlightplanAnnouncesItAndErasesTheDepartureRunway()
    {
        // The event is static and outlives the scene, so the listener is removed in finally even
        // when an assertion fails.
        string announced = null;
        Action<string, string> listener = (departure, arrival) => announced = departure + arrival;
        FMCEventManager.OnInputDepartureArrivalAirports += listener;
        try
        {
            // Sets FROM/TO, enters runway 04L on PERF and returns to INIT, so that a saved runway
            // exists before FROM/TO changes.
            Enter("KJFK/EGLL R1 PERF 04L R1 INIT");
            Assert.True(Database.TryGetData(FmcFunc.Set_Runway, out _));
            Assert.EndsWith("EGKK/EGLL", Enter("EGKK/EGLL R1")[2]);
        }
        finally { FMCEventManager.OnInputDepartureArrivalAirports -= listener; }
        Assert.Equal(("EGKK", "EGLL"), (Flightplan._departureAirport, Flightplan._arrivalAirport));
        Assert.Equal("EGKKEGLL", announced);
        // A new FROM/TO must drop the runway saved for the old departure airport.
        Assert.False(Database.TryGetData(FmcFunc.Set_Runway, out _));

        // An unknown airport shows NOT IN DATABASE., and both the field and the flight plan keep
        // EGKK/EGLL.
        Enter("ZZZZ/EGLL R1");
        Assert.Equal("NOT IN DATABASE.", Keypad);
        Assert.Equal("EGKK/EGLL", Data(FMCLRSide.R1));
        Assert.Equal("EGKK", Flightplan._departureAirport);
    }

    [Fact]
    public void RoutesAreCheckedAgainstTheAirports()
    {
        // A company route entered before FROM/TO is set is rejected.
        Enter("KJFKEGLL L1");
        Assert.Equal("INVALID CO ROUTE.", Keypad);
        Enter("CLR KJFK/EGLL R1 KJFKEGLL L1");
        Assert.Equal("KJFKEGLL", Data(FMCLRSide.L1));
        Assert.Equal("KJFKEGLL", Flightplan._coRouteID);

        // EGKK/EGLLEGLL is expected to be rejected with DEST/ALTN MISMATCH, while EGKK/EGLLEGKK is
        // accepted. The accepted entry shows with spaces around the slash and stores only
        // EGLLEGKK.
        Enter("EGKK/EGLLEGLL L2");
        Assert.Equal("DEST/ALTN MISMATCH.", Keypad);
        Enter("CLR EGKK/EGLLEGKK L2");
        Assert.Equal("EGKK / EGLLEGKK", Data(FMCLRSide.L2));
        Assert.Equal("EGLLEGKK", Flightplan._altCoRouteID);

        Enter("ABCD R2");
        Assert.Equal("NOT IN DATABASE.", Keypad);
        Enter("CLR LFPG R2");
        Assert.Equal("LFPG", Data(FMCLRSide.R2));
    }

    [Fact]
    public void InitAFieldsAreShown()
    {
        // One line fills five INIT A fields; the cost index must also reach GlobalFlightData.
        Enter("BAW123 L3 80 L5 FL350/-50 L6 36090 R5 -5 R6");
        Assert.Equal(new[] { "BAW123", "80", "FL350/-50", "36090", "-5" }, new[] { Data(FMCLRSide.L3),
            Data(FMCLRSide.L5), Data(FMCLRSide.L6), Data(FMCLRSide.R5), Data(FMCLRSide.R6) });
        Assert.Equal("BAW123", Flightplan._flightNumber);
        Assert.Equal(80, GlobalFlightData.Instance._COST_INDEX);
    }

    [Fact]
    public void TakeOffDataNeedsTheDepartureAirportsRunway()
    {
        // Take-off data needs a departure airport first. Then 09L, which is not a KJFK runway in
        // the database, must leave the field at ----.
        Enter("PERF 04L R1");
        Assert.Equal("DEPARTURE AIRPORT NOT SET.", Keypad);
        Enter("CLR INIT KJFK/EGLL R1 PERF 09L R1");
        Assert.Equal("NOT IN DATABASE.", Keypad);
        Assert.Equal("----", Data(FMCLRSide.R1));

        Enter("CLR 04L R1 140 L1 145 L2 150 L3 5000 L4 1/UP1.0 R3 60 R4 1500 R5");
        Assert.Equal(new[] { "04L", "140", "145", "150", "5000", "1/UP1.0", "60", "1500" }, new[] { Data(FMCLRSide.R1),
            Data(FMCLRSide.L1), Data(FMCLRSide.L2), Data(FMCLRSide.L3), Data(FMCLRSide.L4),
            Data(FMCLRSide.R3), Data(FMCLRSide.R4), Data(FMCLRSide.R5) });
        FMCAircraftProfile aircraft = GlobalFlightData.Instance._aircraftProfile;
        Assert.Equal((140, 145, 150, 60), (aircraft._V1, aircraft._VR, aircraft._V2, aircraft._flexTemp));
    }

    [Fact]
    public void FuelAndWeightsOnInitB()
    {
        // NEXT opens INIT B before the fuel and weight fields are typed.
        Enter("NEXT 5.5 R2 0.2 L1 60.5/25.0 R1 2.5/0045 L2 1.1/0030 L4 1.5/0030 L5 2.0 L6");
        Assert.Equal(new[] { "5.5", "0.2", "60.5/25.0", "2.5/0045", "1.1/0030", "1.5/0030", "2.0" }, new[] {
            Data(FMCLRSide.R2), Data(FMCLRSide.L1), Data(FMCLRSide.R1), Data(FMCLRSide.L2),
            Data(FMCLRSide.L4), Data(FMCLRSide.L5), Data(FMCLRSide.L6) });
        Assert.Equal((5.5f, 0.2f), (Flightplan._blockFuel, Flightplan._taxiFuel));
    }

    [Fact]
    public void SidAndTransitionOnDeparture()
    {
        // L1 with an empty scratchpad opens DEPARTURE, where L1 and L2 take the SID and the
        // transition.
        Enter("F-PLN L1 DENT3J L1 DENT L2");
        Assert.Equal(("DENT3J", "DENT"), (Data(FMCLRSide.L1), Data(FMCLRSide.L2)));
    }

    [Fact]
    public void BadInputShowsTheFormatErrorAndChangesNothing()
    {
        // Three rejected entries, each followed by CLR to remove the message: 8000 for the cost
        // index, 8 SP 0, and 80 on L4. Afterwards L5 must still read ---- and the cost index 0.
        Enter("8000 L5");
        Assert.Equal(FMCInputManager.GetIncorrectInputMessage(), Keypad);
        Enter("CLR 8 SP 0 L5");
        Assert.Equal(FMCInputManager.GetIncorrectInputMessage(), Keypad);
        Enter("CLR 80 L4");
        Assert.Equal(FMCInputManager.GetIncorrectInputMessage(), Keypad);
        Assert.Equal("----", Data(FMCLRSide.L5));
        Assert.Equal(0, GlobalFlightData.Instance._COST_INDEX);
    }

    [Fact]
    public void DualValidationAnnouncesTheFromToAirports()
    {
        // Console.Error is captured and restored in finally. The log must list both airport
        // fragments and show exactly one announcement.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try { Enter("KJFK/EGLL R1"); }
        finally { Console.SetError(error); }
        FMCProcessedInformation checkedInput = FMCDualValidation.Instance.GetLastSubmissionPendingProcess();
        Assert.Equal(new[] { "KJFK", "EGLL" }, checkedInput.GetGroupByDataType(FMCInputProcessor.FMCDataType.Airport).GetAllStringsFromAllFragments());
        Assert.Contains("Input cache full (2).\n KJFK from channel: Set_Departure_Arrival\n EGLL from channel", log.ToString().Replace("\r", ""));
        Assert.Single(Regex.Matches(log.ToString(), "validator announcing processed info."));
    }

    [Fact]
    public void F12ReloadsTheRegularExpressions()
    {
        // Reflection empties the private static expression list, so every channel fails its format
        // check until F12 reloads it.
        typeof(FMCRegex).GetField("DataChannelRegex", BindingFlags.Static | BindingFlags.NonPublic)
            .SetValue(null, new FMCRegularExpression[0]);
        Enter("80 L5");
        Assert.Equal(FMCInputManager.GetIncorrectInputMessage(), Keypad);
        Enter("CLR F12");
        Enter("80 L5");
        Assert.Equal("80", Data(FMCLRSide.L5));
    }
}
