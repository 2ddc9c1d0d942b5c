/*
 * Validates a sequence of related entries on up to two FMC channels before accepting them. It
 * listens to FMCInputProcessor.OnDataProcessComplete, keeps only input on the currently awaited
 * channel, and checks each fragment against the whole-string regex for the awaited data type.
 * Accepted strings fill awaitedInputs in order with awaitedInputIndex wrapping at maxInputCount;
 * when the last slot fills, the batch goes to ConfirmInputToFlightplan and the cache is replaced.
 * A failure restores the field's previous text, shows NOT IN DATABASE. and clears the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class FMCDualValidation : MonoBehaviour, IFMCDataValidator
{
    /// <summary>
    /// Set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static FMCDualValidation Instance;

    /// <summary>
    /// Replaced in Awake by maxInputCount empty strings; null and empty entries both count as still
    /// awaited.
    /// </summary>
    [SerializeField] private string[]               awaitedInputs                               = new string[0];
    [SerializeField] private int                    awaitedInputIndex;
    [SerializeField] private int                    maxInputCount                               = 1;

    [SerializeField] private FMCLRButton.FmcFunc[]      channels                                = new FMCLRButton.FmcFunc[2];

    [SerializeField] private FMCInputProcessor.FMCDataType[]  validationFMCDataType             = new FMCInputProcessor.FMCDataType[2];

    [SerializeField] private AirportsDB             _airportsDatabase;

    [SerializeField] private FMCProcessedInformation lastSubmissionPendingProcess               = null;
    [SerializeField] private Dictionary<FMCProcessedInformation, bool> lastSubmissionPendingProcessHistory = new Dictionary<FMCProcessedInformation, bool>();

    public FMCLRButton.FmcFunc[] GetDataChannels()
    {
        return channels;
    }

    /// <summary>
    /// Returns the channel for the first null or empty slot, clamped to the last channel and to
    /// maxInputCount - 1. Example: with maxInputCount 2 and slot 0 filled, slot 1 is empty and
    /// channels[1] is returned; with maxInputCount 1 an empty slot gives channels[0]. With no empty
    /// slot, channels[1] is returned.
    /// </summary>
    public FMCLRButton.FmcFunc GetAwaitedDataChannel()
    {
        for (int i = 0; i < awaitedInputs.Length; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                int maxIndex        = GetDataChannels().Length - 1;
                i                   = Mathf.Clamp(i, 0, maxIndex);
                i                   = Mathf.Clamp(i, 0, maxInputCount - 1);
                return GetDataChannels()[i];
            }
        }

        return channels[1];
    }

    public FMCInputProcessor.FMCDataType[] GetValidationFMCDataTypes()
    {
        return validationFMCDataType;
    }

    /// <summary>
    /// Same first-empty-slot rule without clamping, so validationFMCDataType needs at least as many
    /// entries as awaitedInputs; with no empty slot the first type is returned.
    /// </summary>
    public FMCInputProcessor.FMCDataType GetAwaitedFMCDataType()
    {
        for (int i = 0; i <= awaitedInputs.Length - 1; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                return validationFMCDataType[i];
            }
        }

        return validationFMCDataType[0];
    }

    public string GetAwaitedInput()
    {
        for (int i = 0; i <= maxInputCount - 1; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                return awaitedInputs[i];
            }
        }

        return awaitedInputs[0];
    }

    /// <summary>
    /// Index of the first empty slot among the first maxInputCount, or 0 when all are filled; it
    /// selects which type's regex _Verify applies.
    /// </summary>
    public int GetAwaitedInputIndex()
    {
        for (int i = 0; i <= maxInputCount - 1; i++)
        {
            if (awaitedInputs[i] == null || awaitedInputs[i] == "")
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Looks up the regex for the type at the clamped index in the shared FMCRegex table and
    /// anchors it with ^ and $, so the whole input must match, not just part of it. Returns null
    /// when no row has that type.
    /// </summary>
    public string GetValidationRegularExpressions(int index)
    {
        index = Mathf.Clamp(index, 0, validationFMCDataType.Length - 1);

        foreach (FMCRegexToFMCTypeTable regexTable in FMCRegex.GetSeparationExpressionsTable)
        {
            if (regexTable.dataType == validationFMCDataType[index])
            {
                return "^" + regexTable.regex + "$";
            }
        }

        return null;
    }

    public void CacheInput(string x)
    {
        if (DualInputsFilled())
        {
            ResetDualInputsCache();
        }

        if (awaitedInputs[awaitedInputIndex] == null)
        {
            awaitedInputs[awaitedInputIndex] = x;
        }

        else
        {
            awaitedInputs[awaitedInputIndex + 1] = x;
        }
    }

    private bool DualInputsFilled()
    {
        return (awaitedInputs[awaitedInputIndex] != null && awaitedInputs[1] != null);
    }

    private void ResetDualInputsCache()
    {
        awaitedInputs[awaitedInputIndex] = null;
        awaitedInputs[awaitedInputIndex + 1] = null;
    }

    public FMCProcessedInformation GetLastSubmissionPendingProcess()
    {
        return lastSubmissionPendingProcess;
    }

    public bool ProcessPendingCompletion()
    {
        return lastSubmissionPendingProcess != null;
    }

    /// <summary>
    /// Dictionary.Add throws on a null key or a submission already recorded, so this must follow a
    /// non-null pending submission exactly once.
    /// </summary>
    public void MarkVerificationProcessAsComplete(bool verificationResult)
    {
        lastSubmissionPendingProcessHistory.Add(lastSubmissionPendingProcess, verificationResult);
        lastSubmissionPendingProcess = null;
    }

    /// <summary>
    /// Awake runs before Start, so the cache is sized from the inspector's maxInputCount before any
    /// input arrives.
    /// </summary>
    public void Awake()
    {
        Instance = this;

        awaitedInputs = new string[maxInputCount];
        for (int i = 0; i < maxInputCount; i++)
        {
            awaitedInputs[i] = "";
        }
    }

    void Start()
    {
        awaitedInputIndex       = 0;
        _airportsDatabase       = AirportsDB.Instance;
        // Paired with the removal in OnDestroy so a destroyed validator stops receiving input.
        FMCInputProcessor.OnDataProcessComplete += _OnInputProcess;
    }

    private void OnDestroy()
    {
        FMCInputProcessor.OnDataProcessComplete -= _OnInputProcess;
    }


    /// <summary>
    /// Only input whose first fragment is on the awaited channel becomes the pending submission;
    /// anything else is left untouched.
    /// </summary>
    public virtual void _OnInputProcess(FMCProcessedInformation _processedInput)
    {
        if (_processedInput.fMCProcessedinputGroups[0].processedInputs[0]._channel != GetAwaitedDataChannel())
        {
            return;
        }
        
        lastSubmissionPendingProcess = _processedInput;
        _Verify(GetAwaitedDataChannel());
    }

    /// <summary>
    /// A group with the wrong data type stops verification without clearing the cache or the
    /// pending submission. Fragments are matched one by one against the awaited slot's regex.
    /// </summary>
    public void _Verify(FMCLRButton.FmcFunc awaitedChannel)
    {
        Debug.Log(System.DateTime.Now.ToString() + " -- Dual validator Start --");
        Debug.Log($"{System.DateTime.Now.ToString()} -- Dual validator Awaited Channel: {awaitedChannel} --");
        Debug.Log(System.DateTime.Now.ToString() + " -- Dual validator Awaited Data Type: " + GetAwaitedFMCDataType().ToString() + " --");

        if (lastSubmissionPendingProcess.fMCProcessedinputGroups[0].processedInputs[0]._channel != awaitedChannel)
        {
            return;
        }


        foreach (FMCProcessedinputGroup inputGroup in lastSubmissionPendingProcess.fMCProcessedinputGroups)
        {
            if (inputGroup.GetFMCData() != GetAwaitedFMCDataType())
            {
                Debug.LogError($"-- Dual validator abort: {inputGroup.processedInputs} failed expected {GetAwaitedFMCDataType().ToString()} data type validation match. --");
                return;
            }

            bool verificationFailed = false;

            foreach (FMCFragmentProcess statement in inputGroup.processedInputs)
            {

                string input = statement._inputString;

                Debug.Log(System.DateTime.Now.ToString() + " -- Dual validator input: " + input + " --");
               
                Match match = Regex.Match(input, GetValidationRegularExpressions(GetAwaitedInputIndex()));
                
                if (!match.Success)
                {
                    Debug.LogError("Dual validator: " + input + " verification failure");

                    verificationFailed = true;

                    // Restores the field to the second-to-last entry of its history, which needs
                    // at least two entries.
                    string[] FMCKeypadHistory = lastSubmissionPendingProcess.fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment.FMCScreenUIElement.subInputHistory.ToArray();
                    string keypadLastInput = FMCKeypadHistory[FMCKeypadHistory.Length - 2];


                    lastSubmissionPendingProcess.fMCProcessedinputGroups[0].processedInputs[0]._ProcessedFragment.FMCScreenUIElement.SetSubText(keypadLastInput);
                    FMCScreenRenderer.Instance.SetKeypad("NOT IN DATABASE.");




                    Debug.Log(System.DateTime.Now.ToString() + " Dual validator: END - input validation failure");
                    break;
                }

                // Stores the accepted string and moves on, wrapping to 0. With maxInputCount 2:
                // the first entry fills slot 0 and the index becomes 1; the second fills slot 1,
                // the index wraps to 0, and the filled last slot triggers confirmation.
                awaitedInputs[awaitedInputIndex] = input;
                awaitedInputIndex++;

                if (awaitedInputIndex > maxInputCount - 1)
                {
                    awaitedInputIndex = 0;
                }

                if (!string.IsNullOrEmpty(awaitedInputs[maxInputCount - 1]))
                {
                    string awaitedInputList = $"Input cache full ({awaitedInputs.Length}).";
                    int count;
                    for (count = 0; count <= maxInputCount - 1; count++)
                    {
                        awaitedInputList += $"\n {awaitedInputs[count]} from channel: {channels[count]}";
                    }

                    Debug.Log(awaitedInputList);

                    FMCProcessedInformation processedInformation = new FMCProcessedInformation();
                    processedInformation.fMCProcessedinputGroups = new FMCProcessedinputGroup[] { inputGroup };

                    ConfirmInputToFlightplan(processedInformation);
                    // The fresh array holds nulls, which the getters treat as empty just like the
                    // empty strings set in Awake.
                    awaitedInputs = new string[maxInputCount];
                }

                Debug.Log(System.DateTime.Now.ToString() + " Dual validator: END - input validation successful");
            }

            // A failure clears every slot and restarts at index 0, so a partial batch is
            // discarded.
            if (verificationFailed == true)
            {
                for (int i = 0; i < awaitedInputs.Length; i++)
                {
                    awaitedInputs[i] = null;
                }

                awaitedInputIndex = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Only logs; nothing is written to the flight plan here.
    /// </summary>
    public void ConfirmInputToFlightplan(FMCProcessedInformation _info)
    {
        Debug.Log("validator announcing processed info.");
    }

    public FMCLRButton.FmcFunc GetDataChannel()
    {
        return GetAwaitedDataChannel();
    }

    public FMCInputProcessor.FMCDataType[] GetUniqueFmcDataTypesExpected()
    {
        return GetValidationFMCDataTypes();
    }

    public void OnInputProcessCompletedListener(FMCProcessedInformation _processedInput)
    {
    }

    public void _Verify(FMCProcessedInformation info)
    {
    }
}
