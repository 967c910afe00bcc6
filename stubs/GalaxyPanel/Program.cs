// Stand-in for a Galaxy panel (a device), used for tries and tests: it answers the plug-in's command link on 127.0.0.1 and sends event frames to the plug-in's listener.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations;
using TORDABEX.SIA;
using TORDABEX.SIA.Constants;
using static TORDABEX.SIA.SIACommands;

namespace GalaxyPanel
{
    /// <summary>
    /// mono GalaxyPanel.exe --model GD048 --port 10002 --pin 1234 [--events-to 127.0.0.1:10001]
    ///
    /// Listens on 127.0.0.1:port for command connections, one at a time: a PIN block, then Control
    /// blocks answered from PanelState. Standard input lines:
    ///   event &lt;code&gt; &lt;zoneId&gt; &lt;groupId&gt; [descriptor text]   sends Id, NewEvent, EventDescriptor
    ///   zone &lt;zoneId&gt; &lt;ZoneStates_OpenClose name&gt;           sets a zone's open/close state
    ///   quit                                                  stops (so does the end of input)
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Account sent in the Id block of each event.
        /// </summary>
        private const string ACCOUNT = "0001";

        /// <summary>
        /// User number sent in events: none.
        /// </summary>
        private const string NO_USER = "000";

        private const int ACK_TIMEOUT = 3000;
        private const int HEADER_LENGTH_MASK = 0x3F;

        private static IGalaxyModel model;
        private static PanelState state;
        private static string pin;
        private static string eventsHost;
        private static int eventsPort;
        private static TcpListener listener;
        private static volatile bool stopping;

        private static int Main(string[] args)
        {
            string modelCode = null;
            int port = 0;
            string eventsTo = null;

            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--model": modelCode = args[i + 1]; break;
                    case "--port": int.TryParse(args[i + 1], out port); break;
                    case "--pin": pin = args[i + 1]; break;
                    case "--events-to": eventsTo = args[i + 1]; break;
                    default: return Usage($"unknown option {args[i]}");
                }
            }
            if (args.Length % 2 != 0)
                return Usage($"option {args[args.Length - 1]} has no value");
            if (modelCode == null || port <= 0 || port > IPEndPoint.MaxPort || pin == null)
                return Usage("--model, --port and --pin are required");

            GalaxyModelCodes code;
            if (!Enum.TryParse(modelCode, out code) || (model = GalaxyModel.GetModel(code)) == null)
                return Usage($"no model {modelCode}");

            if (eventsTo != null)
            {
                int colon = eventsTo.LastIndexOf(':');
                if (colon <= 0 || !int.TryParse(eventsTo.Substring(colon + 1), out eventsPort) || eventsPort <= 0 || eventsPort > IPEndPoint.MaxPort)
                    return Usage($"--events-to {eventsTo} is not host:port");
                eventsHost = eventsTo.Substring(0, colon);
            }

            state = new PanelState(model, text => Print("note: " + text));

            listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {ex.Message}");
                return 1;
            }
            Print($"model {model.ModelCode}: {state.GroupCount} groups, {state.ZoneCount} zones, {state.OutputCount} outputs");
            Print($"listening {port}");

            new Thread(AcceptLoop) { IsBackground = true, Name = "commands" }.Start();

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;

                if (words[0] == "quit")
                    break;
                else if (words[0] == "event" && words.Length >= 4)
                    SendEvent(words[1], words[2], words[3], words.Length == 5 ? words[4] : "");
                else if (words[0] == "zone" && words.Length == 3)
                    SetZone(words[1], words[2]);
                else
                    Print($"error: unknown line '{line}' (event <code> <zoneId> <groupId> [text] | zone <zoneId> <state> | quit)");
            }

            stopping = true;
            listener.Stop();
            Print("stopped");
            return 0;
        }

        private static int Usage(string error)
        {
            Console.Error.WriteLine("error: " + error);
            Console.Error.WriteLine("usage: GalaxyPanel.exe --model <code> --port <port> --pin <pin> [--events-to <host>:<port>]");
            return 2;
        }

        private static void Print(string text)
        {
            Console.Out.WriteLine(text);
            Console.Out.Flush();
        }

        #region Command connections

        private static void AcceptLoop()
        {
            while (true)
            {
                TcpClient connection;
                try
                {
                    connection = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                try
                {
                    Serve(connection);
                }
                catch (Exception ex)
                {
                    if (!stopping)
                        Print($"connection ended: {ex.Message}");
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        private static void Serve(TcpClient connection)
        {
            Print($"connection from {connection.Client.RemoteEndPoint}");
            NetworkStream stream = connection.GetStream();
            bool pinAccepted = false;

            SIAMessage frame;
            while ((frame = ReadFrame(stream)) != null)
            {
                byte checksum;
                string checksumMessage;
                if (!frame.CheckChecksum(out checksum, out checksumMessage))
                {
                    Write(stream, BlockCodes.Reject, null);
                    Print($"frame <<{frame.RawMessageAsString}>> {checksumMessage} -> Reject");
                    continue;
                }

                string data = frame.DataAsString;
                if (frame.BlockCode == BlockCodes.Pin)
                {
                    if (data == pin)
                    {
                        pinAccepted = true;
                        Write(stream, BlockCodes.Ack, null);
                        Print("pin -> Ack");
                    }
                    else
                    {
                        Write(stream, BlockCodes.Reject, null);
                        Print("pin wrong -> Reject, connection closed");
                        return;
                    }
                }
                else if (frame.BlockCode == BlockCodes.Control && !pinAccepted)
                {
                    Write(stream, BlockCodes.Reject, null);
                    Print($"cmd {data} before PIN -> Reject");
                }
                else if (frame.BlockCode == BlockCodes.Control)
                {
                    BlockCodes answerBlock;
                    string answerData;
                    state.Answer(data, out answerBlock, out answerData);
                    Write(stream, answerBlock, answerData);
                    Print($"cmd {data} -> {(answerBlock == BlockCodes.Control ? answerData : answerBlock.ToString())}");
                }
                else
                {
                    Write(stream, BlockCodes.Reject, null);
                    Print($"block {frame.BlockCode} {data} -> Reject");
                }
            }
            Print("connection closed by the plug-in");
        }

        #endregion

        #region Standard input

        private static void SetZone(string zoneId, string stateName)
        {
            ZoneStates_OpenClose openClose;
            int number = state.ZoneNumberOf(zoneId);
            if (number < 0)
                Print($"error: no zone {zoneId} in model {model.ModelCode}");
            else if (!Enum.TryParse(stateName, true, out openClose) || !Enum.IsDefined(typeof(ZoneStates_OpenClose), openClose))
                Print($"error: {stateName} is not one of {string.Join(", ", Enum.GetNames(typeof(ZoneStates_OpenClose)))}");
            else
            {
                state.SetZoneOpenClose(number, openClose);
                Print($"zone {zoneId} {openClose}");
            }
        }

        /// <summary>
        /// One connection per event: Id, NewEvent ("ti" HH:mm "/ri" group "/id" user "/" code
        /// zone) and EventDescriptor, each waiting for the plug-in's Ack.
        /// </summary>
        private static void SendEvent(string eventCode, string zoneId, string groupId, string descriptor)
        {
            int groupNumber = state.GroupNumberOf(groupId);
            if (eventsHost == null)
                Print("error: no --events-to given");
            else if (eventCode.Length != 2)
                Print($"error: event code {eventCode} is not 2 letters");
            else if (zoneId.Length != 4 || state.ZoneNumberOf(zoneId) < 0)
                Print($"error: no zone {zoneId} in model {model.ModelCode}");
            else if (groupNumber < 0)
                Print($"error: no group {groupId} in model {model.ModelCode}");
            else if (descriptor.Length > HEADER_LENGTH_MASK)
                Print($"error: descriptor longer than {HEADER_LENGTH_MASK} characters");
            else
            {
                string eventData = "ti" + DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture) + "/ri" + groupNumber.ToString("00") + "/id" + NO_USER + "/" + eventCode + zoneId;
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(eventsHost, eventsPort);
                        NetworkStream stream = client.GetStream();
                        stream.ReadTimeout = ACK_TIMEOUT;
                        stream.WriteTimeout = ACK_TIMEOUT;

                        if (SendAndWaitAck(stream, BlockCodes.Id, ACCOUNT)
                            && SendAndWaitAck(stream, BlockCodes.NewEvent, eventData)
                            && SendAndWaitAck(stream, BlockCodes.EventDescriptor, descriptor))
                        {
                            Print("event sent");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Print($"error: event not sent to {eventsHost}:{eventsPort}: {ex.Message}");
                }
            }
        }

        private static bool SendAndWaitAck(NetworkStream stream, BlockCodes blockCode, string data)
        {
            Write(stream, blockCode, data);
            SIAMessage answer = ReadFrame(stream);

            byte checksum;
            string checksumMessage;
            if (answer == null)
                Print($"error: {blockCode} {data}: the plug-in closed the connection");
            else if (!answer.CheckChecksum(out checksum, out checksumMessage))
                Print($"error: {blockCode} {data}: answer <<{answer.RawMessageAsString}>> {checksumMessage}");
            else if (answer.BlockCode != BlockCodes.Ack)
                Print($"error: {blockCode} {data}: answered {answer.BlockCode}");
            else
                return true;
            return false;
        }

        #endregion

        #region Frames

        private static void Write(Stream stream, BlockCodes blockCode, string data)
        {
            byte[] frame;
            string error;
            if (!SIAMessageBuilder.CreateMessage(blockCode, data, out frame, out error))
                throw new InvalidDataException(error);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>
        /// Header, block code, (header &amp; 0x3F) data bytes, checksum. Null when the stream
        /// ends before a frame starts.
        /// </summary>
        private static SIAMessage ReadFrame(Stream stream)
        {
            int header = stream.ReadByte();
            if (header < 0)
                return null;

            byte[] frame = new byte[2 + (header & HEADER_LENGTH_MASK) + 1];
            frame[0] = (byte)header;
            for (int offset = 1; offset < frame.Length;)
            {
                int read = stream.Read(frame, offset, frame.Length - offset);
                if (read == 0)
                    throw new EndOfStreamException("the connection ended inside a frame");
                offset += read;
            }
            return new SIAMessage(frame);
        }

        #endregion
    }
}
