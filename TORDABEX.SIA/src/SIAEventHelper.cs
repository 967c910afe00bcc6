/*
 * Translates a two-letter event code into an SIAEvent member through one case-insensitive switch.
 * A missing code gives Galaxy_Generic, and an unknown code throws. The single static method keeps
 * no state, so it needs no setup, and each call is independent of the others.
 */
namespace TORDABEX.SIA
{
    /// <summary>
    /// Holds only the static lookup and has no fields, so an instance carries nothing.
    /// </summary>
    public class SIAEventHelper
    {

        /// <summary>
        /// To get any result other than Galaxy_Generic, eventCode must be exactly one of the listed
        /// two-letter codes once uppercased, with no padding or extra characters. The caller must
        /// be ready for an ApplicationException on any other non-empty input.
        /// </summary>
        public static SIAEvent GetEventType(string eventCode)
        {
            // Null and empty count as a generic event rather than an error, so a missing code
            // never throws. A whitespace-only string such as " " is neither null nor empty, so it
            // falls through to the switch and throws.
            if (string.IsNullOrEmpty(eventCode))
            {
                return SIAEvent.Galaxy_Generic;
            }
            // Uppercasing first makes the match case-insensitive: "ba", "Ba" and "BA" all return
            // Burglary_Alarm. The string is not trimmed, so "BA " matches nothing and throws.
            // Codes that share a first letter map to members that share a prefix; for example,
            // every B code gives a Burglary_ member. Adding a code needs both a new enum member
            // and a new case here.
            switch (eventCode.ToUpper())
            {
                case "AR":
                    return SIAEvent.ACPower_Restoral;
                case "AC":
                    return SIAEvent.ACPower;
                case "AT":
                    return SIAEvent.ACPower_Trouble;
                case "BA":
                    return SIAEvent.Burglary_Alarm;
                case "BB":
                    return SIAEvent.Burglary_Bypass;
                case "BC":
                    return SIAEvent.Burglary_Cancel;
                case "BJ":
                    return SIAEvent.Burglary_TroubleRestored;
                case "BR":
                    return SIAEvent.Burglary_Restored;
                case "BT":
                    return SIAEvent.Burglary_Trouble;
                case "BU":
                    return SIAEvent.Burglary_Unbypass;
                case "BV":
                    return SIAEvent.Burglary_Confirm;
                case "BX":
                    return SIAEvent.Burglary_Test;
                case "CA":
                    return SIAEvent.Closing_AutomaticClosing;
                case "CE":
                    return SIAEvent.Closing_ClosingExtend;
                case "CG":
                    return SIAEvent.Closing_CloseArea;
                case "CI":
                    return SIAEvent.Closing_FailToClose;
                case "CJ":
                    return SIAEvent.Closing_LateToSet;
                case "CL":
                    return SIAEvent.Closing_ClosingReport;
                case "CP":
                    return SIAEvent.Closing_AutoClosing;
                case "CR":
                    return SIAEvent.Closing_RecentClose;
                case "CT":
                    return SIAEvent.Closing_LatToOpen;
                // The D codes map to Access_ members, so a member's prefix need not start with the
                // code's letter. The lone E code maps to ExpansionTrouble.
                case "DD":
                    return SIAEvent.Access_Denied;
                case "DF":
                    return SIAEvent.Access_DoorForced;
                case "DG":
                    return SIAEvent.Access_Granted;
                case "DK":
                    return SIAEvent.Access_Lockout;
                case "DT":
                    return SIAEvent.Access_DoorDropped;
                case "ET":
                    return SIAEvent.ExpansionTrouble;
                case "FA":
                    return SIAEvent.Fire_Alarm;
                case "FB":
                    return SIAEvent.Fire_Bypass;
                case "FJ":
                    return SIAEvent.Fire_TroubleRest;
                case "FR":
                    return SIAEvent.Fire_Restoral;
                case "FT":
                    return SIAEvent.Fire_Trouble;
                case "FU":
                    return SIAEvent.Fire_Unbypass;
                case "FX":
                    return SIAEvent.Fire_Test;
                case "HA":
                    return SIAEvent.Holdup_Alarm;
                case "HB":
                    return SIAEvent.Holdup_Bypass;
                case "HJ":
                    return SIAEvent.Holdup_TroubleRest;
                case "HR":
                    return SIAEvent.Holdup_Restoral;
                case "HT":
                    return SIAEvent.Holdup_Trouble;
                case "HU":
                    return SIAEvent.Holdup_Unbypass;
                // J codes give WrongCodeOrTimeChanged_ members and L codes give PhoneProgram_
                // members. Again, the enum prefix does not share the code's first letter.
                case "JA":
                    return SIAEvent.WrongCodeOrTimeChanged_CodeTamper;
                case "JL":
                    return SIAEvent.WrongCodeOrTimeChanged_LogThreshold;
                case "JT":
                    return SIAEvent.WrongCodeOrTimeChanged_TimeChanged;
                case "LB":
                    return SIAEvent.PhoneProgram_ProgramBegin;
                case "LE":
                    return SIAEvent.PhoneProgram_ListenInEnded;
                case "LF":
                    return SIAEvent.PhoneProgram_ListenInBegin;
                case "LR":
                    return SIAEvent.PhoneProgram_LineRestore;
                case "LT":
                    return SIAEvent.PhoneProgram_LineTrouble;
                case "LX":
                    return SIAEvent.PhoneProgram_LocalProgEnd;
                case "MA":
                    return SIAEvent.Medical_Alarm;
                case "MR":
                    return SIAEvent.Medical_Restral;
                case "OG":
                    return SIAEvent.Opening_OpenArea;
                case "OK":
                    return SIAEvent.Opening_EarlyOpen;
                case "OP":
                    return SIAEvent.Opening_OpenReport;
                case "OR":
                    return SIAEvent.Opening_DisarmAlarm;
                case "PA":
                    return SIAEvent.Panic_Alarm;
                case "PB":
                    return SIAEvent.Panic_Bypass;
                case "PJ":
                    return SIAEvent.Panic_PanTroubleRest;
                case "PR":
                    return SIAEvent.Panic_Restoral;
                case "PT":
                    return SIAEvent.Panic_Trouble;
                case "PU":
                    return SIAEvent.Panic_Unbypass;
                case "RC":
                    return SIAEvent.RemoteLogTest_RelayClosed;
                case "RD":
                    return SIAEvent.RemoteLogTest_ProgDenied;
                case "RO":
                    return SIAEvent.RemoteLogTest_RelayOpen;
                case "RP":
                    return SIAEvent.RemoteLogTest_AutomaticTest;
                case "RR":
                    return SIAEvent.RemoteLogTest_PowerUp;
                case "RS":
                    return SIAEvent.RemoteLogTest_ProgSuccess;
                case "RX":
                    return SIAEvent.RemoteLogTest_ManualTest;
                case "TA":
                    return SIAEvent.TamperTest_TamperAlarm;
                case "TE":
                    return SIAEvent.TamperTest_TestEnd;
                case "TR":
                    return SIAEvent.TamperTest_TamperRestore;
                case "TS":
                    return SIAEvent.TamperTest_TestStart;
                // X codes give Wireless_ members and Y codes give Communication_ members.
                case "XH":
                    return SIAEvent.Wireless_RFInterRest;
                case "XQ":
                    return SIAEvent.Wireless_RFInterference;
                case "XR":
                    return SIAEvent.Wireless_RFBatteryRest;
                case "XT":
                    return SIAEvent.Wireless_RFBatteryTrob;
                case "YC":
                    return SIAEvent.Communication_Fail;
                case "YK":
                    return SIAEvent.Communication_Restoral;
                case "YR":
                    return SIAEvent.Communication_SysBattRest;
                case "YT":
                    return SIAEvent.Communication_SysBattTroub;
                // Every other non-empty code ends here. The message embeds the caller's original
                // string, not the uppercased one, so "zz" is reported as "Event code zz is not
                // configured".
                default:
                    throw new System.ApplicationException(string.Format("Event code {0} is not configured", eventCode));
            }
        }
    }
}
