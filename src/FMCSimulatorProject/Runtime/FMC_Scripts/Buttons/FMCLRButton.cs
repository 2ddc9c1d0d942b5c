/*
 * Line select key beside the FMC screen. A click either commits the keypad line to the data
 * channel that the current page maps to this key, or opens the subpage bound to this key. Which
 * path runs depends only on whether the keypad line holds text. Before committing,
 * _CheckAndResolveInputBlockers may consume the input to honour a lock, erase the channel in LR
 * deletion mode, or reject text with a space. Each instance joins the static FMC_LR_Buttons list
 * on Awake and listens to camera focus events that drive one shared display flag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Bson;
using TMPro;
using UnityEngine;
using static FMCClearButton;
using static FMCDataLoader;
using static FMCScreenRenderer;
using static FMCScreenUIElement;

public class FMCLRButton : FMCUIButton, IFMCFunctional, IFMCButton
{
    /// <summary>
    /// When true, keypad entries on this key are swallowed, but navigation with an empty keypad
    /// still works.
    /// </summary>
    public bool lockButton = false;
    public FMCLRSide fMCLRSide;

    #region Database
    public enum FmcFunc
    {
        None,
        PageLoad,
        Set_FlightNumber,
        Set_CostIndex,
        Set_DepartureAirport,
        Set_ArrivalAirport,
        Set_AlternateAirport,
        Set_Route,
        Set_Runway,
        Set_CoRoute,
        Set_Cruise_Temp,
        Set_CruiseMach,
        Set_TakeoffThrust,
        Set_FlexTemp,
        Set_VSpeeds,
        Set_TransitionAltitude,
        Set_ClimbThrustReduction,
        Set_ClimbAcceleration,
        Set_LandingFlaps,
        Set_LandingGear,
        Set_Waypoint,
        Set_AltitudeConstraint,
        Set_SpeedConstraint,
        Set_HoldingPattern,
        Set_LateralOffset,
        Set_DirectToWaypoint,
        Set_Airway,
        Set_ClimbSchedule,
        Set_DescentSchedule,
        Set_TopOfDescent,
        Set_VnavSpeedLimits,
        Set_VnavAltitudeRestrictions,
        Set_FuelOnBoard,
        Set_ZeroFuelWeight,
        Set_PayloadWeight,
        Set_FuelFlowBias,
        Set_CenterOfGravity,
        Set_FuelReserve,
        Set_WindData,
        Set_TemperatureDeviation,
        Set_DescentWinds,
        Set_ClimbWinds,
        Set_WeatherConstraints,
        Set_EngineOutACC,
        Set_AntiIceSettings,
        Set_Hydraulics,
        Set_ApuState,
        Set_Pressurization,
        Set_BleedAirConfiguration,
        Set_ApproachType,
        Set_Minimums,
        Set_Autobrake,
        Set_TaxiRoute,
        Set_ArrivalRunway,
        Set_FinalApproachFix,
        Set_MissedApproachProcedure,
        Set_DiversionRoute,
        Set_SideslipData,
        Set_RnpValue,
        Set_TerrainDisplay,
        Set_WarningsDisplay,
        Set_CabinTemperature,
        Set_CrewAlertnessTimer,
        Set_DatacomSettings,
        Set_Departure_Arrival,
        Set_V1,
        Set_Vr,
        Set_V2,
        Set_GroundTemp,
        Set_TROPO,
        Set_Flaps_THS,
        Set_Taxi_Fuel,
        Set_Trip_Time,
        Set_RTE_RSV_PERCENT,
        Set_ALTN_Time,
        Set_FINAL_Time,
        Set_MIN_DEST_FOB,
        Set_ZFW_ZFWCG,
        Set_Block_Fuel,
        Set_TOW_LW,
        Set_TRIP_WIND,
        Set_EXTRA_TIME,
        Set_TO_SHIFT,
        Set_DEP_SID,
        Set_DEP_SID_TRANS,
        Set_THR_RED_ACC,
        Set_DEST_EFOB,
        Set_Aircraft_Name,
        Set_Aircraft_ID,
        Set_Aircraft_Engine,
        Set_ActiveNavDatabase,
        Set_Alternate_DepRWY,
        Set_Alternate_ArrRWY,
        Set_CRZ_Alt,
        Set_ALTN_CORTE
    }
    #endregion

    /// <summary>
    /// The first letter of each name decides whether FMCPage files an element under L or R; M names
    /// go in neither. Unity stores the serialized fMCLRSide field as an integer, so reordering
    /// members remaps the keys of saved buttons.
    /// </summary>
    public enum FMCLRSide
    {
        L1, L2, L3, L4, L5, L6,
        R1, R2, R3, R4, R5, R6,
        M1, M2, M3, M4, M5, M6
    }

    /// <summary>
    /// Resolved afresh on every call, so it follows page changes; gives FmcFunc.None if the current
    /// page has no element on this exact side.
    /// </summary>
    FmcFunc GetLRChannel() =>
        FMCController.Instance.GetCurrentPage().GetFMCDataChannel(fMCLRSide);

    public enum FMCLR
    {
        L,
        R,
        undefined
    }

    //FMCLRButton implementations.

    public string GetFMCButtonID() =>
        fMCLRSide.ToString();

    public FMCLRSide GetFMCLRID() =>
        fMCLRSide;
    #region UIFunctions

    protected override void Awake()
    {
        name = GetFMCButtonID();
        gameObject.AddComponent<BoxCollider>();
        SetButtonTitle(fMCLRSide.ToString());
        SetButtonDescription("A button for inserting or highlighting elements on the FMC screen.");
        FMC_LR_Buttons.Add(this);
    }
    protected override void Start()
    {
        base.Start();
        FMCCameraFocus.OnFMCFocused += OnFMCFocusListener;
        FMCCameraFocus.OnFMCFocusReset += OnFMCFocusReset;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        FMCCameraFocus.OnFMCFocused -= OnFMCFocusListener;
        FMCCameraFocus.OnFMCFocusReset -= OnFMCFocusReset;
    }

    public static List<FMCLRButton>
        FMC_LR_Buttons = new List<FMCLRButton>();

    /// <summary>
    /// Shared by all keys: false while the camera is focused on the FMC, true again after the focus
    /// resets.
    /// </summary>
    public static bool displayFMCLRDescriptions = true;

    #endregion
    #region OnClick

    public override void PerformClick()
    {
        base.PerformClick();

        // A keypad holding a single space, or nothing at all, counts as empty and sends the click
        // to page navigation instead of data entry.
        bool keypadNotEmpty = FMCController.Instance.GetFMCRenderer().GetKeypadText() != " ";
        bool stringIsNotEmpty = FMCController.Instance.GetFMCRenderer().GetKeypadText() != "";

        if (keypadNotEmpty && stringIsNotEmpty)
            _HandleApplyingKeypadInputToFMC();
        else _HandlePageNavigation();
    }

    void _HandleApplyingKeypadInputToFMC()
    {
        if (_CheckAndResolveInputBlockers()) { return; }
        FMCInputManager._ApplyInputToFMC(this);
    }

    void _HandlePageNavigation()
    {
        // Only an element on this exact side is considered; with no element or no subpage the
        // click does nothing.
        FMCPageElement element =
                FMCController.Instance.GetCurrentPage().GetTitleLR(fMCLRSide);
        FMCPage subpage = element != null ? element.GetSubpage() : null;
        if (subpage != null)
        {
            FMCController.Instance.LoadFMCPage(subpage);
        }
    }

    /// <summary>
    /// Returns true when the input was consumed here and must not be applied. Checks run in order:
    /// lock, then LR deletion mode, then the space test. So in deletion mode a keypad containing
    /// spaces still erases rather than showing a format error.
    /// </summary>
    protected virtual bool _CheckAndResolveInputBlockers()
    {
        if (lockButton)
            return true;

        if (FMCClearButton.deletionMode == DeletionMode.LR)
        {
            // Blanks the shown value for this key with the renderer's empty-LR string, erases the
            // stored value of this key's channel in the selected database, then clears the keypad.
            GetUIReader(fMCLRSide).SetSubText(FMCScreenRenderer.Instance.GetFMCEmptyLRString());
            FMCDataRelay.instance.GetSelectedFMCDatabase().EraseData(GetLRChannel());
            FMCScreenRenderer.Instance.ClearKeypad();
            return true;
        }

        // Any space inside the entry is rejected, e.g. "FL 350". A keypad of exactly " " never
        // gets here because PerformClick routes it to navigation.
        if (FMCScreenRenderer.Instance.GetKeypadText().Contains(" "))
        {
            FMCScreenRenderer.Instance.ClearKeypad();
            FMCScreenRenderer.Instance.DisplayFormatErrorMessage();
            return true;
        }
        return false;
    }

    #endregion
    #region NeedsReview

    protected virtual void OnFMCFocusListener(FMCCameraFocusSettings settings)
    {
        displayFMCLRDescriptions = false;
    }
    protected virtual void OnFMCFocusReset()
    {
        displayFMCLRDescriptions = true;
    }

    #endregion
}
