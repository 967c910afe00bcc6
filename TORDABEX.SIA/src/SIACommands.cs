/*
 * Nested enumerations that give numeric values for zone, output and group commands, for the
 * outcome of a command and for the states these items report; the class has no other members.
 */
namespace TORDABEX.SIA
{
    public class SIACommands
    {
        public enum ZoneCommands
        {
            Unomit = 0,
            Omit = 1
        }

        public enum OuputCommands
        {
            On = 0,
            Off = 1
        }

        public enum GroupCommands
        {
            Unset = 0,
            Set = 1,
            PartialSet = 2,
            SystemReset = 3,
            AbortSet = 4,
            ForceSet = 5
        }

        public enum CommandState
        {Unknown=0, Error=1, Rejected=2, Accepted=3 }

        /// <summary>
        /// Unknown is 8, not 3, so casting 3 to 7 gives unnamed GroupStates values.
        /// </summary>
        public enum GroupStates {Unset=0,Set=1,PartialSet=2,Unknown=8 }

        public enum OuputStates {On=0,Off=1,Unknown=2 }

        public enum ZoneStates_OmitUnomit { Unomit = 0, Omit = 1, Unknown=2 }

        public enum ZoneStates_OpenClose { TamperSC=0, LowResistance=1, Closed=2, HighResistance=3, Open=4, TamperOC=5, Masked=6, TamperCV=7, Fault=8, Low_High_Closed=9, TamperOC_TamperSC_Open_Masked_Fault=10, Unknown=11 }

    }
}
