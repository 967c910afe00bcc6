/*
 * Static logging helpers that send each message to up to three sinks: the Milestone environment
 * log, log4net, and the Windows Event Log. log4net is always used. Milestone is used by default,
 * and the Event Log only when LogInEventViewer is set. Each sink sits in its own try block, so one
 * failure does not stop the others. Failures in the info and error paths are reported through
 * LogException under the GalaxyLogger source, and LogException swallows its own failures so the
 * reporting cannot recurse. InitializeLog4Net loads the log4net configuration before logging
 * starts.
 */
using TORDABEX.License.GalaxyMonitor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using VideoOS.Platform;

namespace TORDABEX.Galaxy.Common
{
    /// <summary>
    /// Each LogSources name, via ToString, is used both as the log4net logger name and as the Event
    /// Log source name. Renaming a member changes both.
    /// </summary>
    public class LoggerDefinitions
    {
        /// <summary>
        /// The Windows log that new event sources are registered under.
        /// </summary>
        internal const string EventLogName = "TORDABEX.Galaxy";

        public enum LogSources
        {
            GalaxyLogger = 0,
            GalaxyListener = 1,
            GalaxyClient = 2,
            GalaxyProcessor = 3,
            GalaxiesManager = 4,
            GalaxyLicense = 5,
            MilestonePlugin_Background = 6,
            MilestonePlugin_Admin = 7,
            MilestonePlugin_Client = 8,
            MilestonManager = 9,
            GalaxyEvents = 10,
            RS232Module = 11,
            EthernetModule = 12,
        }
    }

    /// <summary>
    /// Métodos de utilidad para registrar mensajes en los EventViewer de Windows
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Passed as the category string with every Milestone log call.
        /// </summary>
        public const string WHERE = "Galaxy";
        /// <summary>
        /// Longer messages are written as several Event Log entries of at most this many
        /// characters.
        /// </summary>
        const int MAX_CHARACTERS_ALLOWED_IN_EVENTLOG = 32765;

        /// <summary>
        /// These switches are static, so a change affects every later log call in the process.
        /// </summary>
        static bool _logInMilestone = true;
        static bool _logInEventViewer = false;
        public static bool LogInMilestone { get => _logInMilestone; set => _logInMilestone = value; }
        public static bool LogInEventViewer { get => _logInEventViewer; set => _logInEventViewer = value; }

        /// <summary>
        /// EventLog objects are cached by source name, so each source is looked up or created only
        /// once.
        /// </summary>
        private static readonly Dictionary<string, EventLog> eventLogs = new Dictionary<string, EventLog>();
        private static readonly Dictionary<LoggerDefinitions.LogSources, log4net.ILog> log4netLogs = new Dictionary<LoggerDefinitions.LogSources, log4net.ILog>();

        /// <summary>
        /// Private constructor, because all members are static.
        /// </summary>
        Logger() { }

        /// <summary>
        /// Call before any logging. GetLog4netLogger adds sources lazily; a later call, such as when
        /// the host inits the plug-in again, replaces the loggers already there.
        /// </summary>
        public static void InitializeLog4Net()
        {
            foreach (LoggerDefinitions.LogSources item in Enum.GetValues(typeof(LoggerDefinitions.LogSources)))
            {
                // The indexer overwrites any existing entry, so calling this again does not fail
                // on duplicate keys, unlike Add.
                log4netLogs[item] = log4net.LogManager.GetLogger(item.ToString());
            }

            // With no arguments, log4net reads its configuration from the application's config
            // file.
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// Returns the cached EventLog for a source. On first use it registers the source if
        /// needed, then builds and caches an EventLog bound to that source and the TORDABEX.Galaxy
        /// log.
        /// </summary>
        private static EventLog GetEventLog(LoggerDefinitions.LogSources source)
        {
            if (eventLogs.ContainsKey(source.ToString()))
            {
                return eventLogs[source.ToString()];
            }
            else
            {
                /// Usar el EventLog desde Milestone da error en windows. No lo usamos en los componentes de la app de Milestone
                if (!EventLog.SourceExists(source.ToString()))
                {
                    // Creating an event source needs administrative rights. The source is
                    // registered under the TORDABEX.Galaxy log.
                    EventLog.CreateEventSource(source.ToString(), LoggerDefinitions.EventLogName);
                }

                EventLog eventLog = new EventLog();
                eventLog.Source = source.ToString();
                eventLog.Log = LoggerDefinitions.EventLogName;
                eventLogs.Add(source.ToString(), eventLog);
                return eventLog;
            }
        }

        static log4net.ILog GetLog4netLogger(LoggerDefinitions.LogSources source)
        {
            // Sources not added by InitializeLog4Net are added here on first use.
            if (!log4netLogs.ContainsKey(source))
            {
                log4netLogs.Add(source, log4net.LogManager.GetLogger(source.ToString()));
            }
            return log4netLogs[source];
        }

        /// <summary>
        /// Walks the InnerException chain recursively and writes one message-and-stack block per
        /// level. A null exception returns an empty string, which ends the recursion. An exception
        /// with one inner exception gives two "Exception:" blocks, outer first.
        /// </summary>
        private static string GetExceptionsMessages(Exception ex)
        {
            if (ex == null)
            {
                return "";
            }
            string ret = "Exception: " + ex.Message + "\n";
            if (ex.StackTrace == null)
            {
                ret = ret + "Stacktrace is null\n";
            }
            else
            {
                ret = ret + "Stacktrace: \n<<\n" + ex.StackTrace + "\n>>\n";
            }
            ret = ret + GetExceptionsMessages(ex.InnerException);
            return ret;
        }

        /// <summary>
        /// Debug messages go to log4net only, never to Milestone or the Event Log.
        /// </summary>
        public static void LogDebug(LoggerDefinitions.LogSources source, string message)
        {
            try
            {
                GetLog4netLogger(source).Debug(message);
            }
            catch (Exception ex)
            {
                LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogDebug(source={source},message{message})", ex);
            }
        }

        /// <summary>
        /// Writes to Milestone, then log4net, then the Event Log, each guarded separately.
        /// </summary>
        public static void LogInfo(LoggerDefinitions.LogSources source, string message)
        {
            if (_logInMilestone) //Solo registramos en Milestone si EnvironmentManager tiene la instancia correspondiente
            {
                try
                {
                    // Without a Milestone environment, an exception is logged instead. The message
                    // itself still reaches log4net below.
                    if (EnvironmentManager.Instance != null)
                    {
                        // The first argument is false here, while LogError and LogException pass
                        // true.
                        EnvironmentManager.Instance.Log(false, WHERE, source.ToString() + " - " + message);
                    }
                    else
                    {
                        LogException(LoggerDefinitions.LogSources.GalaxyLogger, new Exception("Can't log into Milestone, it isn't initialized"));
                    }
                }
                catch (Exception ex)
                {
                    LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogInfo(source={source},message{message})", ex);
                }
            }

            try
            {
                GetLog4netLogger(source).Info(message);
            }
            catch (Exception ex)
            {
                LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogInfo(source={source},message{message})", ex);
            }

            if (_logInEventViewer) //Solo registramos en Eventviewer si así lo se indica
            {
                try
                {
                    // The loop count is length / 32765 + 1. For 70000 characters that gives 3
                    // chunks: 0–32764, 32765–65529, and 65530–69999, the last being 4470
                    // characters long. An empty message still produces one empty entry.
                    for (int i = 0; i < message.Length / MAX_CHARACTERS_ALLOWED_IN_EVENTLOG + 1; i++)
                    {
                        string sLogMessage = message.Substring(i * MAX_CHARACTERS_ALLOWED_IN_EVENTLOG, Math.Min(MAX_CHARACTERS_ALLOWED_IN_EVENTLOG, message.Length - i * MAX_CHARACTERS_ALLOWED_IN_EVENTLOG));
                        GetEventLog(source).WriteEntry(sLogMessage, EventLogEntryType.Information);
                    }
                }
                catch (Exception ex)
                {
                    LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogInfo(source={source},message{message})", ex);
                }
            }
        }

        /// <summary>
        /// Same flow as LogInfo, but with error severity in every sink.
        /// </summary>
        public static void LogError(LoggerDefinitions.LogSources source, string message)
        {
            if (_logInMilestone) //Solo registramos en Milestone si EnvironmentManager tiene la instancia correspondiente
            {
                try
                {
                    if (EnvironmentManager.Instance != null)
                    {
                        EnvironmentManager.Instance.Log(true, WHERE, source.ToString() + " - " + message);
                    }
                    else
                    {
                        LogException(LoggerDefinitions.LogSources.GalaxyLogger, new Exception("Can't log into Milestone, it isn't initialized"));
                    }
                }
                catch (Exception ex)
                {
                    LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogInfo(source={source},message{message})", ex);
                }
            }

            try
            {
                GetLog4netLogger(source).Error(message);
            }
            catch (Exception ex)
            {
                LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogInfo(source={source},message{message})", ex);
            }

            if (_logInEventViewer) //Solo registramos en Eventviewer si así lo se indica
            {
                try
                {
                    // Split into chunks as LogInfo does, so a long message isn't refused.
                    for (int i = 0; i < message.Length / MAX_CHARACTERS_ALLOWED_IN_EVENTLOG + 1; i++)
                    {
                        GetEventLog(source).WriteEntry(message.Substring(i * MAX_CHARACTERS_ALLOWED_IN_EVENTLOG, Math.Min(MAX_CHARACTERS_ALLOWED_IN_EVENTLOG, message.Length - i * MAX_CHARACTERS_ALLOWED_IN_EVENTLOG)), EventLogEntryType.Error);
                    }
                }
                catch (Exception ex)
                {
                    LogException(LoggerDefinitions.LogSources.GalaxyLogger, $"Error in LogInfo(source={source},message{message})", ex);
                }
            }
        }

        /// <summary>
        /// The text becomes the outer exception and ex its inner one, so both are printed. The new
        /// exception was never thrown, so its block shows "Stacktrace is null".
        /// </summary>
        public static void LogException(LoggerDefinitions.LogSources source, string message, Exception ex)
        {
            LogException(source, new Exception(message, ex));
        }

        /// <summary>
        /// The fallback for every other method here. All its failures are swallowed with empty
        /// catches, so it never calls itself. A missing Milestone environment is silently skipped
        /// rather than reported.
        /// </summary>
        public static void LogException(LoggerDefinitions.LogSources source, Exception ex)
        {
            string msg = GetExceptionsMessages(ex);
            if (_logInMilestone) //Solo registramos en Milestone si EnvironmentManager tiene la instancia correspondiente
            {
                try
                {
                    if (EnvironmentManager.Instance != null)
                    {
                        EnvironmentManager.Instance.Log(true, WHERE, source.ToString() + " - " + msg);
                    }
                }
                catch (Exception) { }
            }
            try
            {
                // Logged at Fatal level, with ex also passed so log4net can render it.
                GetLog4netLogger(source).Fatal(msg, ex);
            }
            catch (Exception) { }

            if (_logInEventViewer) //Solo registramos en Eventviewer si así lo se indica
            {
                try
                {
                    // Split into chunks as LogInfo does, so a long message isn't refused.
                    for (int i = 0; i < msg.Length / MAX_CHARACTERS_ALLOWED_IN_EVENTLOG + 1; i++)
                    {
                        GetEventLog(source).WriteEntry(msg.Substring(i * MAX_CHARACTERS_ALLOWED_IN_EVENTLOG, Math.Min(MAX_CHARACTERS_ALLOWED_IN_EVENTLOG, msg.Length - i * MAX_CHARACTERS_ALLOWED_IN_EVENTLOG)), EventLogEntryType.Error);
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
