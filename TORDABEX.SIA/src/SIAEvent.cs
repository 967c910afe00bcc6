/*
 * Lists the event kinds that SIAEventHelper.GetEventType turns two-letter codes into. Members are
 * grouped by a name prefix such as Burglary_ or Fire_, and each prefix group matches one first
 * letter of the codes.
 */
namespace TORDABEX.SIA
{
    /// <summary>
    /// Every member has an explicit value, and together they run from 1 to 82 without gaps. No
    /// member is 0, so default(SIAEvent) or an uninitialised field holds a value with no name. The
    /// numbers are set by hand, so inserting or renumbering a member in the middle changes what any
    /// stored or cast integer means. New members are safest appended after 82.
    /// </summary>
    public enum SIAEvent
    {
        ACPower_Restoral = 1,
        ACPower = 2,
        ACPower_Trouble = 3,
        Burglary_Alarm = 4,
        Burglary_Bypass = 5,
        Burglary_Cancel = 6,
        Burglary_TroubleRestored = 7,
        Burglary_Restored = 8,
        Burglary_Trouble = 9,
        Burglary_Unbypass = 10,
        Burglary_Confirm = 11,
        Burglary_Test = 12,
        Closing_AutomaticClosing = 13,
        Closing_ClosingExtend = 14,
        Closing_CloseArea = 15,
        Closing_FailToClose = 16,
        Closing_LateToSet = 17,
        Closing_ClosingReport = 18,
        Closing_AutoClosing = 19,
        Closing_RecentClose = 20,
        Closing_LatToOpen = 21,
        Access_Denied = 22,
        Access_DoorForced = 23,
        Access_Granted = 24,
        Access_Lockout = 25,
        Access_DoorDropped = 26,
        ExpansionTrouble = 27,
        Fire_Alarm = 28,
        Fire_Bypass = 29,
        Fire_TroubleRest = 30,
        Fire_Restoral = 31,
        Fire_Trouble = 32,
        Fire_Unbypass = 33,
        Fire_Test = 34,
        Holdup_Alarm = 35,
        Holdup_Bypass = 36,
        Holdup_TroubleRest = 37,
        Holdup_Restoral = 38,
        Holdup_Trouble = 39,
        Holdup_Unbypass = 40,
        WrongCodeOrTimeChanged_CodeTamper = 41,
        WrongCodeOrTimeChanged_LogThreshold = 42,
        WrongCodeOrTimeChanged_TimeChanged = 43,
        PhoneProgram_ProgramBegin = 44,
        PhoneProgram_ListenInEnded = 45,
        PhoneProgram_ListenInBegin = 46,
        PhoneProgram_LineRestore = 47,
        PhoneProgram_LineTrouble = 48,
        PhoneProgram_LocalProgEnd = 49,
        Medical_Alarm = 50,
        Medical_Restral = 51,
        Opening_OpenArea = 52,
        Opening_EarlyOpen = 53,
        Opening_OpenReport = 54,
        Opening_DisarmAlarm = 55,
        Panic_Alarm = 56,
        Panic_Bypass = 57,
        Panic_PanTroubleRest = 58,
        Panic_Restoral = 59,
        Panic_Trouble = 60,
        Panic_Unbypass = 61,
        RemoteLogTest_RelayClosed = 62,
        RemoteLogTest_ProgDenied = 63,
        RemoteLogTest_RelayOpen = 64,
        RemoteLogTest_AutomaticTest = 65,
        RemoteLogTest_PowerUp = 66,
        RemoteLogTest_ProgSuccess = 67,
        RemoteLogTest_ManualTest = 68,
        TamperTest_TamperAlarm = 69,
        TamperTest_TestEnd = 70,
        TamperTest_TamperRestore = 71,
        TamperTest_TestStart = 72,
        Wireless_RFInterRest = 73,
        Wireless_RFInterference = 74,
        Wireless_RFBatteryRest = 75,
        Wireless_RFBatteryTrob = 76,
        Communication_Fail = 77,
        Communication_Restoral = 78,
        Communication_SysBattRest = 79,
        Communication_SysBattTroub = 80,
        Galaxy_IsAlive = 81,
        /// <summary>
        /// GetEventType returns Galaxy_Generic when it is given a null or empty code, not for any
        /// two-letter code. It is the highest value in the enum.
        /// </summary>
        Galaxy_Generic = 82,
    }
}
