/*
 * Maps the two-letter event codes found in received data to members of one enumeration, which
 * SIAMessage.Parse stores as EventType. The enumeration numbers its members from 1 in declaration
 * order, and GetEventType is a single switch on the uppercased code that returns a member or
 * throws for any code it has no case for. Adding a code takes both a new member and a new case,
 * since the two are tied only by that switch and not by their numbers.
 */
using System;

namespace TORDABEX.SIA
{
    /// <summary>
    /// Static lookup only; the class holds no state.
    /// </summary>
    public class SIAEvents
    {
        /// <summary>
        /// Only the first member has an explicit value, so each later member is one more than the
        /// one above it and Galaxy_NoMessages ends at 81. Inserting, removing or reordering a
        /// member shifts the number of every member after it, which matters wherever these values
        /// are kept as integers. No member is 0, so a default EventTypes value, such as
        /// SIAMessage.EventType before a successful Parse, is not a named member.
        /// </summary>
        public enum EventTypes
        {
        /// <summary>
        /// Members follow the same order as the cases in GetEventType and are grouped by the first
        /// letter of their code: A for ACPower, B for Burglary, C for Closing, D for Access, and so
        /// on through Y for Communication.
        /// </summary>
        ACPower_Restoral = 1,
        ACPower,
        ACPower_Trouble,
        Burglary_Alarm,
        Burglary_Bypass,
        Burglary_Cancel,
        Burglary_TroubleRestored,
        Burglary_Restored,
        Burglary_Trouble,
        Burglary_Unbypass,
        Burglary_Confirm,
        Burglary_Test,
        Closing_AutomaticClosing,
        Closing_ClosingExtend,
        Closing_CloseArea,
        Closing_FailToClose,
        Closing_LateToSet,
        Closing_ClosingReport,
        Closing_AutoClosing,
        Closing_RecentClose,
        Closing_LatToOpen,
        Access_Denied,
        Access_DoorForced,
        Access_Granted,
        Access_Lockout,
        Access_DoorDropped,
        ExpansionTrouble,
        Fire_Alarm,
        Fire_Bypass,
        Fire_TroubleRest,
        Fire_Restoral,
        Fire_Trouble,
        Fire_Unbypass,
        Fire_Test,
        Holdup_Alarm,
        Holdup_Bypass,
        Holdup_TroubleRest,
        Holdup_Restoral,
        Holdup_Trouble,
        Holdup_Unbypass,
        WrongCodeOrTimeChanged_CodeTamper,
        WrongCodeOrTimeChanged_LogThreshold,
        WrongCodeOrTimeChanged_TimeChanged,
        PhoneProgram_ProgramBegin,
        PhoneProgram_ListenInEnded,
        PhoneProgram_ListenInBegin,
        PhoneProgram_LineRestore,
        PhoneProgram_LineTrouble,
        PhoneProgram_LocalProgEnd,
        Medical_Alarm,
        Medical_Restral,
        Opening_OpenArea,
        Opening_EarlyOpen,
        Opening_OpenReport,
        Opening_DisarmAlarm,
        Panic_Alarm,
        Panic_Bypass,
        Panic_PanTroubleRest,
        Panic_Restoral,
        Panic_Trouble,
        Panic_Unbypass,
        RemoteLogTest_RelayClosed,
        RemoteLogTest_ProgDenied,
        RemoteLogTest_RelayOpen,
        RemoteLogTest_AutomaticTest,
        RemoteLogTest_PowerUp,
        RemoteLogTest_ProgSuccess,
        RemoteLogTest_ManualTest,
        TamperTest_TamperAlarm,
        TamperTest_TestEnd,
        TamperTest_TamperRestore,
        TamperTest_TestStart,
        Wireless_RFInterRest,
        Wireless_RFInterference,
        Wireless_RFBatteryRest,
        Wireless_RFBatteryTrob,
        Communication_Fail,
        Communication_Restoral,
        Communication_SysBattRest,
        Communication_SysBattTroub,
        Galaxy_NoMessages
        };


        /// <summary>
        /// Uppercases the code before matching, so "ba" and "BA" both give Burglary_Alarm. A null
        /// code fails in the ToUpper call with NullReferenceException before the switch is reached.
        /// Only the whole string is compared, so " BA" or "BA1" reach the default case. No break
        /// statements are needed because every case returns.
        /// </summary>
        public static EventTypes GetEventType(string eventCode)
        {
            // The exception text below uses eventCode as passed in, not this uppercased form.
            switch (eventCode.ToUpper())
            {
                case "AR": return EventTypes.ACPower_Restoral;
                case "AC": return EventTypes.ACPower;
                case "AT": return EventTypes.ACPower_Trouble;
                case "BA": return EventTypes.Burglary_Alarm;
                case "BB": return EventTypes.Burglary_Bypass;
                case "BC": return EventTypes.Burglary_Cancel;
                case "BJ": return EventTypes.Burglary_TroubleRestored;
                case "BR": return EventTypes.Burglary_Restored;
                case "BT": return EventTypes.Burglary_Trouble;
                case "BU": return EventTypes.Burglary_Unbypass;
                case "BV": return EventTypes.Burglary_Confirm;
                case "BX": return EventTypes.Burglary_Test;
                case "CA": return EventTypes.Closing_AutomaticClosing;
                case "CE": return EventTypes.Closing_ClosingExtend;
                case "CG": return EventTypes.Closing_CloseArea;
                case "CI": return EventTypes.Closing_FailToClose;
                case "CJ": return EventTypes.Closing_LateToSet;
                case "CL": return EventTypes.Closing_ClosingReport;
                case "CP": return EventTypes.Closing_AutoClosing;
                case "CR": return EventTypes.Closing_RecentClose;
                case "CT": return EventTypes.Closing_LatToOpen;
                case "DD": return EventTypes.Access_Denied;
                case "DF": return EventTypes.Access_DoorForced;
                case "DG": return EventTypes.Access_Granted;
                case "DK": return EventTypes.Access_Lockout;
                case "DT": return EventTypes.Access_DoorDropped;
                case "ET": return EventTypes.ExpansionTrouble;
                case "FA": return EventTypes.Fire_Alarm;
                case "FB": return EventTypes.Fire_Bypass;
                case "FJ": return EventTypes.Fire_TroubleRest;
                case "FR": return EventTypes.Fire_Restoral;
                case "FT": return EventTypes.Fire_Trouble;
                case "FU": return EventTypes.Fire_Unbypass;
                case "FX": return EventTypes.Fire_Test;
                case "HA": return EventTypes.Holdup_Alarm;
                case "HB": return EventTypes.Holdup_Bypass;
                case "HJ": return EventTypes.Holdup_TroubleRest;
                case "HR": return EventTypes.Holdup_Restoral;
                case "HT": return EventTypes.Holdup_Trouble;
                case "HU": return EventTypes.Holdup_Unbypass;
                case "JA": return EventTypes.WrongCodeOrTimeChanged_CodeTamper;
                case "JL": return EventTypes.WrongCodeOrTimeChanged_LogThreshold;
                case "JT": return EventTypes.WrongCodeOrTimeChanged_TimeChanged;
                case "LB": return EventTypes.PhoneProgram_ProgramBegin;
                case "LE": return EventTypes.PhoneProgram_ListenInEnded;
                case "LF": return EventTypes.PhoneProgram_ListenInBegin;
                case "LR": return EventTypes.PhoneProgram_LineRestore;
                case "LT": return EventTypes.PhoneProgram_LineTrouble;
                case "LX": return EventTypes.PhoneProgram_LocalProgEnd;
                case "MA": return EventTypes.Medical_Alarm;
                case "MR": return EventTypes.Medical_Restral;
                case "OG": return EventTypes.Opening_OpenArea;
                case "OK": return EventTypes.Opening_EarlyOpen;
                case "OP": return EventTypes.Opening_OpenReport;
                case "OR": return EventTypes.Opening_DisarmAlarm;
                case "PA": return EventTypes.Panic_Alarm;
                case "PB": return EventTypes.Panic_Bypass;
                case "PJ": return EventTypes.Panic_PanTroubleRest;
                case "PR": return EventTypes.Panic_Restoral;
                case "PT": return EventTypes.Panic_Trouble;
                case "PU": return EventTypes.Panic_Unbypass;
                case "RC": return EventTypes.RemoteLogTest_RelayClosed;
                case "RD": return EventTypes.RemoteLogTest_ProgDenied;
                case "RO": return EventTypes.RemoteLogTest_RelayOpen;
                case "RP": return EventTypes.RemoteLogTest_AutomaticTest;
                case "RR": return EventTypes.RemoteLogTest_PowerUp;
                case "RS": return EventTypes.RemoteLogTest_ProgSuccess;
                case "RX": return EventTypes.RemoteLogTest_ManualTest;
                case "TA": return EventTypes.TamperTest_TamperAlarm;
                case "TE": return EventTypes.TamperTest_TestEnd;
                case "TR": return EventTypes.TamperTest_TamperRestore;
                case "TS": return EventTypes.TamperTest_TestStart;
                case "XH": return EventTypes.Wireless_RFInterRest;
                case "XQ": return EventTypes.Wireless_RFInterference;
                case "XR": return EventTypes.Wireless_RFBatteryRest;
                case "XT": return EventTypes.Wireless_RFBatteryTrob;
                case "YC": return EventTypes.Communication_Fail;
                case "YK": return EventTypes.Communication_Restoral;
                case "YR": return EventTypes.Communication_SysBattRest;
                case "YT": return EventTypes.Communication_SysBattTroub;
                // Any other code, including an empty string, throws ApplicationException.
                // SIAMessage.Parse does not catch it, so a frame whose code has no case makes
                // Parse throw instead of returning false.
                default:throw new ApplicationException("Event code "+eventCode+" is not configured");
            }
        }

    }
}
