using System;
using System.IO;
using TORDABEX.Galaxy.Common;
using TORDABEX.SIA;
using TORDABEX.SIA.Constants;
using static TORDABEX.SIA.SIACommands;
using CommunicationModuleType = TORDABEX.Galaxy.Common.Configurations.CommunicationModuleType;
using GalaxySettings = TORDABEX.Galaxy.Common.Configurations.GalaxySettings;
using GalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModel;
using IGalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.IGalaxyModel;

namespace TORDABEX.Galaxy.Communication
{
    /// <summary>
    /// The command link to one panel. Requests are serialized with a lock: each writes one frame
    /// and reads one answer frame. The link opens on the first request, sends the PIN block once,
    /// and stays open for the next requests; any I/O error or timeout closes it, and the next
    /// request opens it again (and sends the PIN again).
    /// </summary>
    internal class GalaxyClient
    {
        private readonly object sync = new object();
        private readonly CommunicationModule module;
        private Stream stream;
        private bool retired;

        internal GalaxyClient(GalaxySettings settings, long registrationOrder)
        {
            Settings = settings;
            GalaxyId = settings.GalaxyId;
            RegistrationOrder = registrationOrder;
            Model = GalaxyModel.GetModel(settings.ModelCode);

            if (settings.CommunicationModuleType == CommunicationModuleType.Ethernet)
            {
                module = new EthernetModule(settings.Ethernet_GalaxyIP, settings.Ethernet_ClientPort);
            }
            else
            {
                module = new RS232Module(settings);
            }
        }

        internal GalaxySettings Settings { get; }

        internal string GalaxyId { get; }

        /// <summary>
        /// Null when no model has the settings' model code; id conversions then fail.
        /// </summary>
        internal IGalaxyModel Model { get; }

        /// <summary>
        /// Order in which panels were connected; the listener falls back to the first panel on its
        /// port when the sender's address matches none.
        /// </summary>
        internal long RegistrationOrder { get; }

        /// <summary>
        /// Sends one request and reads its answer. Returns true when the panel answered: state is
        /// Accepted for an Ack or a data answer, Rejected for a Reject (also a Reject of the PIN).
        /// Returns false with state Error when there is no answer, the link fails or times out, or
        /// this client was disconnected; answer is then null.
        /// </summary>
        internal bool Request(BlockCodes blockCode, string data, out SIAMessage answer, out CommandState state)
        {
            answer = null;
            state = CommandState.Error;

            lock (sync)
            {
                if (retired)
                {
                    Logger.LogError(LoggerDefinitions.LogSources.GalaxyClient, $"Galaxy {GalaxyId} is disconnected, request {blockCode} '{data}' not sent");
                    return false;
                }

                try
                {
                    if (stream != null && !module.IsReadyForRequest())
                    {
                        CloseLink();
                    }

                    if (stream == null)
                    {
                        SIAMessage pinAnswer;
                        if (!OpenAndSendPin(out pinAnswer, out state))
                        {
                            answer = pinAnswer;
                            return state == CommandState.Rejected;
                        }
                    }

                    SIAFrameTransport.WriteFrame(stream, blockCode, data);
                    answer = ReadAnswer();
                    if (answer == null)
                    {
                        Logger.LogError(LoggerDefinitions.LogSources.GalaxyClient, $"Galaxy {GalaxyId} closed the link without answering {blockCode} '{data}'");
                        CloseLink();
                        return false;
                    }

                    state = answer.BlockCode == BlockCodes.Reject ? CommandState.Rejected : CommandState.Accepted;
                    Logger.LogDebug(LoggerDefinitions.LogSources.GalaxyClient, $"Galaxy {GalaxyId}: {blockCode} '{data}' -> {answer.BlockCode} '{answer.DataAsString}'");
                    return true;
                }
                catch (Exception ex)
                {
                    string failure = $"Galaxy {GalaxyId} ({module.Description}): request {blockCode} '{data}' failed, link closed";
                    if (IsLinkFailure(ex))
                    {
                        // A panel that is down or silent fails every poll: one line, no stack.
                        Logger.LogError(LoggerDefinitions.LogSources.GalaxyClient, $"{failure}: {ex.GetType().Name}: {ex.Message}");
                    }
                    else
                    {
                        Logger.LogException(LoggerDefinitions.LogSources.GalaxyClient, failure, ex);
                    }
                    CloseLink();
                    answer = null;
                    state = CommandState.Error;
                    return false;
                }
            }
        }

        /// <summary>
        /// Closes the link for good: later requests give Error without opening it again.
        /// </summary>
        internal void Retire()
        {
            lock (sync)
            {
                retired = true;
                CloseLink();
            }
        }

        /// <summary>
        /// Opens the link and sends the PIN. True when the panel acknowledged it. A Reject closes
        /// the link and gives Rejected; any other answer closes it and gives Error.
        /// </summary>
        private bool OpenAndSendPin(out SIAMessage pinAnswer, out CommandState state)
        {
            stream = module.Open();
            Logger.LogInfo(LoggerDefinitions.LogSources.GalaxyClient, $"Galaxy {GalaxyId}: link opened to {module.Description}, sending PIN");

            SIAFrameTransport.WriteFrame(stream, BlockCodes.Pin, Settings.ProtocolPIN);
            pinAnswer = ReadAnswer();

            if (pinAnswer != null && pinAnswer.BlockCode == BlockCodes.Ack)
            {
                state = CommandState.Accepted;
                return true;
            }

            if (pinAnswer != null && pinAnswer.BlockCode == BlockCodes.Reject)
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxyClient, $"Galaxy {GalaxyId} rejected the PIN, link closed");
                state = CommandState.Rejected;
            }
            else
            {
                Logger.LogError(LoggerDefinitions.LogSources.GalaxyClient, $"Galaxy {GalaxyId} gave no valid answer to the PIN ({(pinAnswer == null ? "link closed" : pinAnswer.BlockCode.ToString())}), link closed");
                state = CommandState.Error;
            }
            CloseLink();
            return false;
        }

        /// <summary>
        /// Reads the answer frame; null when the link ended. A frame whose checksum is wrong
        /// throws, so the link is closed and framing starts again clean.
        /// </summary>
        private SIAMessage ReadAnswer()
        {
            SIAMessage message = SIAFrameTransport.ReadFrame(stream);
            if (message == null)
            {
                return null;
            }

            byte checksum;
            string checksumMessage;
            if (!message.CheckChecksum(out checksum, out checksumMessage))
            {
                throw new InvalidDataException($"Answer <<{message.RawMessageAsString}>> from galaxy {GalaxyId}: {checksumMessage}");
            }
            return message;
        }

        /// <summary>
        /// Failures of the link itself (refused, unreachable, closed, timed out, bad frame, port
        /// missing or busy), as opposed to faults in this code.
        /// </summary>
        private static bool IsLinkFailure(Exception ex)
        {
            return ex is IOException || ex is InvalidDataException || ex is System.Net.Sockets.SocketException || ex is TimeoutException || ex is UnauthorizedAccessException;
        }

        private void CloseLink()
        {
            stream = null;
            module.Close();
        }
    }
}
