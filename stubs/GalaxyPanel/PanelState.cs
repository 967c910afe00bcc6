// Stand-in for a Galaxy panel (a device), used for tries and tests: the state of one model's groups, zones and outputs, and the answers to control requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations;
using TORDABEX.SIA.Constants;
using static TORDABEX.SIA.SIACommands;

namespace GalaxyPanel
{
    /// <summary>
    /// Groups, zones and outputs of one model, keyed by panel number; the numbers come from the
    /// model's id lists through GalaxyModelExtensions, as the plug-in computes them. Thread safe:
    /// the command connection and the standard input both change it.
    /// </summary>
    internal class PanelState
    {
        private const string LAST_CHANGE_FORMAT = "yyyyMMddHHmmss";

        private readonly object sync = new object();
        private readonly IGalaxyModel model;

        private readonly SortedDictionary<int, string> groupIds = new SortedDictionary<int, string>();
        private readonly SortedDictionary<int, string> zoneIds = new SortedDictionary<int, string>();
        private readonly SortedDictionary<int, string> outputIds = new SortedDictionary<int, string>();

        private readonly Dictionary<int, GroupStates> groups = new Dictionary<int, GroupStates>();
        private readonly Dictionary<int, ZoneStates_OpenClose> zonesOpenClose = new Dictionary<int, ZoneStates_OpenClose>();
        private readonly Dictionary<int, ZoneStates_OmitUnomit> zonesOmit = new Dictionary<int, ZoneStates_OmitUnomit>();
        private readonly Dictionary<int, OuputStates> outputs = new Dictionary<int, OuputStates>();
        private readonly Dictionary<int, DateTime> outputsLastChange = new Dictionary<int, DateTime>();

        /// <summary>
        /// Ids that share a panel number with an earlier id of the list are reported through
        /// notice and answer to that earlier id's state.
        /// </summary>
        internal PanelState(IGalaxyModel model, Action<string> notice)
        {
            this.model = model;
            DateTime start = DateTime.Now;

            AddIds("group", model.GetGroups(), id => model.ConvertGroupIdToNumber(id), groupIds, notice);
            AddIds("zone", model.GetZones(), id => model.ConvertZoneIdToNumber(id, false), zoneIds, notice);
            AddIds("output", model.GetOutputs(), id => model.ConvertOutputIdToNumber(id, false), outputIds, notice);

            foreach (int number in groupIds.Keys)
            {
                groups[number] = GroupStates.Unset;
            }
            foreach (int number in zoneIds.Keys)
            {
                zonesOpenClose[number] = ZoneStates_OpenClose.Closed;
                zonesOmit[number] = ZoneStates_OmitUnomit.Unomit;
            }
            foreach (int number in outputIds.Keys)
            {
                outputs[number] = OuputStates.Off;
                outputsLastChange[number] = start;
            }
        }

        internal int GroupCount => groupIds.Count;
        internal int ZoneCount => zoneIds.Count;
        internal int OutputCount => outputIds.Count;

        private static void AddIds(string kind, List<string> ids, Func<string, int> toNumber, SortedDictionary<int, string> map, Action<string> notice)
        {
            foreach (string id in ids ?? new List<string>())
            {
                int number = toNumber(id);
                if (number < 0 || number > 999)
                {
                    notice($"{kind} {id} has no panel number, left out");
                }
                else if (map.ContainsKey(number))
                {
                    notice($"{kind} {id} has the number {number} of {kind} {map[number]}, shares its state");
                }
                else
                {
                    map.Add(number, id);
                }
            }
        }

        /// <summary>
        /// Panel number of a group id of the model, or -1.
        /// </summary>
        internal int GroupNumberOf(string groupId)
        {
            int number = model.ConvertGroupIdToNumber(groupId);
            return groupIds.ContainsKey(number) ? number : -1;
        }

        /// <summary>
        /// Panel number of a zone id of the model, or -1.
        /// </summary>
        internal int ZoneNumberOf(string zoneId)
        {
            if (!model.GetZones().Contains(zoneId))
            {
                return -1;
            }
            int number = model.ConvertZoneIdToNumber(zoneId, false);
            return zoneIds.ContainsKey(number) ? number : -1;
        }

        internal void SetZoneOpenClose(int zoneNumber, ZoneStates_OpenClose state)
        {
            lock (sync)
            {
                zonesOpenClose[zoneNumber] = state;
            }
        }

        /// <summary>
        /// Answers the data of a Control block: Ack, Reject, or a Control block with data.
        /// </summary>
        internal void Answer(string request, out BlockCodes answerBlock, out string answerData)
        {
            answerData = null;
            bool done;
            lock (sync)
            {
                done = TryAnswer(request ?? "", ref answerData);
            }

            if (!done)
            {
                answerBlock = BlockCodes.Reject;
                answerData = null;
            }
            else
            {
                answerBlock = answerData == null ? BlockCodes.Ack : BlockCodes.Control;
            }
        }

        /// <summary>
        /// False for a request to reject. True with data null for an Ack, or with the answer data.
        /// </summary>
        private bool TryAnswer(string request, ref string answerData)
        {
            int number;
            int value;

            if (request == Commands.GetPanelVersion)
            {
                answerData = Commands.GetPanelVersion + model.Description + " stand-in";
                return true;
            }

            // SA gg c: group command, group 00 = every group.
            if (Is(request, Commands.SetUnsetReset, 2, 1, out number, out value))
            {
                if (!Enum.IsDefined(typeof(GroupCommands), value) || (number != 0 && !groups.ContainsKey(number)))
                    return false;

                var targets = number == 0 ? new List<int>(groupIds.Keys) : new List<int> { number };
                foreach (int group in targets)
                {
                    groups[group] = AfterCommand(groups[group], (GroupCommands)value);
                }
                return true;
            }

            // SB zzz c: omit / unomit a zone.
            if (Is(request, Commands.OmitZones, 3, 1, out number, out value))
            {
                if (!Enum.IsDefined(typeof(ZoneCommands), value) || !zoneIds.ContainsKey(number))
                    return false;

                zonesOmit[number] = (ZoneCommands)value == ZoneCommands.Omit ? ZoneStates_OmitUnomit.Omit : ZoneStates_OmitUnomit.Unomit;
                return true;
            }

            // ZS zzz: zone state -> ZS zzz oo u.
            if (Is(request, Commands.ZoneState, 3, 0, out number, out value))
            {
                if (!zoneIds.ContainsKey(number))
                    return false;

                answerData = request + ((int)zonesOpenClose[number]).ToString("00") + ((int)zonesOmit[number]).ToString();
                return true;
            }

            // SO ooo c: output on / off.
            if (Is(request, Commands.SetOutput, 3, 1, out number, out value))
            {
                if (!Enum.IsDefined(typeof(OuputCommands), value) || !outputIds.ContainsKey(number))
                    return false;

                OuputStates newState = (OuputCommands)value == OuputCommands.On ? OuputStates.On : OuputStates.Off;
                if (outputs[number] != newState)
                {
                    outputs[number] = newState;
                    outputsLastChange[number] = DateTime.Now;
                }
                return true;
            }

            // OS ooo: output state -> OS ooo s yyyyMMddHHmmss.
            if (Is(request, Commands.OutputState, 3, 0, out number, out value))
            {
                if (!outputIds.ContainsKey(number))
                    return false;

                answerData = request + ((int)outputs[number]).ToString() + outputsLastChange[number].ToString(LAST_CHANGE_FORMAT, CultureInfo.InvariantCulture);
                return true;
            }

            // GS gg: group state -> GS gg s.
            if (Is(request, Commands.GroupState, 2, 0, out number, out value))
            {
                if (!groups.ContainsKey(number))
                    return false;

                answerData = request + ((int)groups[number]).ToString();
                return true;
            }

            return false;
        }

        private static GroupStates AfterCommand(GroupStates current, GroupCommands command)
        {
            switch (command)
            {
                case GroupCommands.Set:
                case GroupCommands.ForceSet:
                    return GroupStates.Set;
                case GroupCommands.PartialSet:
                    return GroupStates.PartialSet;
                case GroupCommands.Unset:
                case GroupCommands.AbortSet:
                    return GroupStates.Unset;
                default:
                    return current;
            }
        }

        /// <summary>
        /// True when request is command + numberDigits digits + valueDigits digits, nothing more.
        /// </summary>
        private static bool Is(string request, string command, int numberDigits, int valueDigits, out int number, out int value)
        {
            number = -1;
            value = -1;
            if (request.Length != command.Length + numberDigits + valueDigits || !request.StartsWith(command, StringComparison.Ordinal))
                return false;

            string digits = request.Substring(command.Length);
            foreach (char c in digits)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            number = int.Parse(digits.Substring(0, numberDigits), CultureInfo.InvariantCulture);
            value = valueDigits > 0 ? int.Parse(digits.Substring(numberDigits), CultureInfo.InvariantCulture) : 0;
            return true;
        }
    }
}
