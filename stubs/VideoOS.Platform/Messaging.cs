// Stand-in for the video platform's SDK (VideoOS.Platform.Messaging): messages, filters and the
// message communication that carries messages between the host's processes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Platform.Messaging
{
    public delegate object MessageReceiver(Message message, FQID destination, FQID sender);

    public class Message
    {
        public Message(string messageId) { MessageId = messageId; }
        public Message(string messageId, object data) { MessageId = messageId; Data = data; }
        public string MessageId { get; set; }
        public object Data { get; set; }
        public FQID RelatedFqid { get; set; }
    }

    public static class MessageId
    {
        public static class Control
        {
            public const string TriggerCommand = "Control.TriggerCommand";
        }

        public static class Server
        {
            public const string NewEventCommand = "Server.NewEventCommand";
        }

        public static class SmartClient
        {
            public const string SmartClientMessageCommand = "SmartClient.SmartClientMessageCommand";
        }
    }

    public class MessageIdFilter
    {
        public MessageIdFilter(string messageId) { MessageId = messageId; }
        public string MessageId { get; }
    }

    public class CommunicationIdFilter
    {
        public CommunicationIdFilter(string messageId) { MessageId = messageId; }
        public string MessageId { get; }
    }

    /// <summary>Delivers transmitted messages to the filters registered for their id.</summary>
    public class MessageCommunication
    {
        private readonly List<KeyValuePair<CommunicationIdFilter, MessageReceiver>> _filters = new List<KeyValuePair<CommunicationIdFilter, MessageReceiver>>();

        public object RegisterCommunicationFilter(MessageReceiver receiver, CommunicationIdFilter filter)
        {
            var registration = new KeyValuePair<CommunicationIdFilter, MessageReceiver>(filter, receiver);
            lock (_filters)
                _filters.Add(registration);
            return registration;
        }

        public void UnRegisterCommunicationFilter(object registration)
        {
            lock (_filters)
                _filters.Remove((KeyValuePair<CommunicationIdFilter, MessageReceiver>)registration);
        }

        public void TransmitMessage(Message message, FQID destination, FQID source, FQID related)
        {
            List<KeyValuePair<CommunicationIdFilter, MessageReceiver>> filters;
            lock (_filters)
                filters = _filters.Where(f => f.Key.MessageId == message.MessageId).ToList();
            foreach (var f in filters)
                f.Value(message, destination, source);
        }
    }

    public static class MessageCommunicationManager
    {
        private static readonly Dictionary<Guid, MessageCommunication> communications = new Dictionary<Guid, MessageCommunication>();

        public static void Start(ServerId serverId)
        {
            lock (communications)
                if (!communications.ContainsKey(serverId.Id))
                    communications[serverId.Id] = new MessageCommunication();
        }

        /// <summary>The communication started for that server, or null before Start.</summary>
        public static MessageCommunication Get(ServerId serverId)
        {
            lock (communications)
                return communications.TryGetValue(serverId.Id, out var c) ? c : null;
        }
    }
}
