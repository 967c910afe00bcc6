/*
 * Decides which SIA event types are forwarded and gives each one a fixed Guid and a list of source
 * kinds. Per-event switches are read from CommonSettings under the name "HasToSendEvent_" plus the
 * enum member name. GetEventsToSend runs that check over every enum value, and
 * HasToSendEvent(string) maps an event code to an enum value before running it.
 */
using TORDABEX.SIA;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using TORDABEX.Galaxy.Common.Configurations;
using TORDABEX.Galaxy.Common.Properties;

namespace TORDABEX.Galaxy.Common.Definitions
{
    public class GalaxyEventTypes
    {
        /// <summary>
        /// A missing setting falls back to GalaxySettings' DevMode_AddNotFoundEventByDefault. Any
        /// value other than "true" (ignoring case) disables the event and logs it. A read error
        /// disables it too.
        /// </summary>
        private static bool HasToSendEvent(SIAEvents.EventTypes evento)
        {
            string eventConfigName = $"HasToSendEvent_{evento.ToString()}";
            try
            {
                // The property collection is copied into an array so its names can be searched
                // with LINQ before reading the value through the settings indexer.
                SettingsProperty[] properties = new SettingsProperty[CommonSettings.Default.Properties.Count];
                CommonSettings.Default.Properties.CopyTo(properties, 0);
                var settingNames =  properties.Select(s => s.Name);
                
                // Checking the name first means an event with no matching setting takes the
                // default without going through the exception path below.
                if (!settingNames.Contains(eventConfigName))
                {
                    return GalaxySettings.Default.DevMode_AddNotFoundEventByDefault;
                }
                else if (CommonSettings.Default[eventConfigName].ToString().ToLower() == "true")
                {
                    return true;
                }
                else
                {
                    Galaxy.Common.Logger.LogInfo(LoggerDefinitions.LogSources.GalaxyEvents, $"Event '{evento.ToString()}' will be not available due configuration. ");
                    return false;
                }
               
            }
            catch (SettingsPropertyNotFoundException ex)
            {
                Galaxy.Common.Logger.LogException(LoggerDefinitions.LogSources.GalaxyEvents, $"It can't find configuration for event '{eventConfigName}', it will loaded depending on default configuration", ex);
                // Same fallback as the missing-name branch, in case the indexer itself reports the
                // setting as absent.
                return GalaxySettings.Default.DevMode_AddNotFoundEventByDefault;
            }
            catch (Exception ex)
            {
                // Any other failure disables the event rather than letting the exception escape to
                // the caller.
                Galaxy.Common.Logger.LogException(LoggerDefinitions.LogSources.GalaxyEvents, $"Error reading '{eventConfigName}', it will not loaded", ex);
                return false;
            }
        }

        public static bool HasToSendEvent(string eventCode)
        {
            return HasToSendEvent(SIAEvents.GetEventType(eventCode));
        }

        public static List<SIAEvents.EventTypes> GetEventsToSend()
        {
            List<SIAEvents.EventTypes> list = new List<SIAEvents.EventTypes>();
            // Every declared enum value is checked on each call, so each disabled event writes a
            // fresh info log line every time this runs.
            foreach (SIAEvents.EventTypes item in Enum.GetValues(typeof(SIAEvents.EventTypes)))
            {
                if (HasToSendEvent(item))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        public static Guid GetGuidId(SIAEvents.EventTypes eventType)
        {
            // The enum's integer is zero-padded to twelve digits to form the last Guid group. For
            // example, value 5 gives a Guid ending "-000000000005", so each event value maps to
            // one stable Guid.
            return new Guid($"6a1af100-0000-0000-2222-{((int)eventType).ToString("000000000000")}");
        }

        public static List<Guid> GetSourceKinds(SIAEvents.EventTypes eventType)
        {
            int eventNumber = (int)eventType;
            // Only values 1 to 81 inclusive have source kinds, and all of them get the same three
            // kinds. Any other value, such as 0 or 82, throws, so callers must handle the
            // exception.
            if (eventNumber >= 1 && eventNumber <= 81)
            {
                return new List<Guid>() { GalaxyMonitorCommonDefinitions.GalaxyMonitorKind, GalaxyMonitorCommonDefinitions.GalaxyMonitorGroupKind, GalaxyMonitorCommonDefinitions.GalaxyMonitorZoneKind };
            }

            throw new ApplicationException($"Pending to add event '{eventType.ToString()}' to configuration");
        }
    }
}
