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

    /// <summary>Receivers registered by message id, as EnvironmentManager and MessageCommunication keep them.</summary>
    internal class Receivers
    {
        private readonly List<KeyValuePair<string, MessageReceiver>> _registrations = new List<KeyValuePair<string, MessageReceiver>>();

        internal object Add(string messageId, MessageReceiver receiver)
        {
            var registration = new KeyValuePair<string, MessageReceiver>(messageId, receiver);
            lock (_registrations)
                _registrations.Add(registration);
            return registration;
        }

        internal void Remove(object registration)
        {
            lock (_registrations)
                _registrations.Remove((KeyValuePair<string, MessageReceiver>)registration);
        }

        /// <summary>Calls each receiver registered for the message's id, in turn, and gives their answers.</summary>
        internal List<object> Deliver(Message message, FQID destination, FQID sender)
        {
            List<KeyValuePair<string, MessageReceiver>> matching;
            lock (_registrations)
                matching = _registrations.Where(r => r.Key == message.MessageId).ToList();
            return matching.Select(r => r.Value(message, destination, sender)).Where(o => o != null).ToList();
        }
    }

    /// <summary>Delivers transmitted messages to the filters registered for their id.</summary>
    public class MessageCommunication
    {
        private readonly Receivers _filters = new Receivers();

        public object RegisterCommunicationFilter(MessageReceiver receiver, CommunicationIdFilter filter)
        {
            return _filters.Add(filter.MessageId, receiver);
        }

        public void UnRegisterCommunicationFilter(object registration)
        {
            _filters.Remove(registration);
        }

        public void TransmitMessage(Message message, FQID destination, FQID source, FQID related)
        {
            // The related FQID is ignored. The message goes synchronously, on the caller's thread,
            // and only to filters registered in this process. The SDK's MessageCommunication
            // carries messages through the Event Server to other processes.
            _filters.Deliver(message, destination, source);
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
