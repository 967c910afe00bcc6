/*
 * Turns AccessDenied messages into error notices in the client. Init registers one receiver per
 * process, because the registration handle is kept in a static field. It prefers a communication
 * filter on the master site's server and falls back to a local environment receiver when no
 * communication object is returned. Each received message is parsed as JSON, and its MessageText
 * goes to ShowMessage. ShowMessage sends a closable, low-priority error notice through
 * SmartClientMessageCommand.
 */
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Definitions;
using System.Windows;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static TORDABEX.Galaxy.Common.LoggerDefinitions;

namespace GalaxyMonitor.Client
{
    /// <summary>
    /// Interaction logic for GalaxyMonitorSidePanelWpfUserControl.xaml
    /// </summary>

    public partial class GalaxyMonitorSidePanelWpfUserControl : SidePanelWpfUserControl
    {
        private VideoOS.Platform.Messaging.MessageCommunication _messageCommunication = null;
        /// <summary>
        /// This field is static, so only the first control instance to run Init registers. Later
        /// instances skip the registration, and messages keep going to the first instance's
        /// handler.
        /// </summary>
        static private object _receiverAccessDeniedMessage;

         public GalaxyMonitorSidePanelWpfUserControl()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            if (_receiverAccessDeniedMessage == null)
            {
                Logger.LogInfo(LogSources.MilestonePlugin_Client, "GalaxyMonitorSidePanelWpfUserControl - Init started");

                // Message communication tracing is switched on only around start-up and
                // registration, then turned off again.
                EnvironmentManager.Instance.TraceMessageCommunication = true;

                // The communication manager for the master site's server is started before Get is
                // called, so Get can return that server's communication object.
                MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);

                _messageCommunication = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);
                    
                // Get may return null. In that case the receiver is registered locally with a
                // MessageIdFilter instead of through the communication object.
                if (_messageCommunication == null)
                {
                    _receiverAccessDeniedMessage = EnvironmentManager.Instance.RegisterReceiver(
                        AccessDenied_MessageReceiver,
                        new MessageIdFilter(GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied)
                        );
                }
                else
                {
                    _receiverAccessDeniedMessage = _messageCommunication.RegisterCommunicationFilter(
                        AccessDenied_MessageReceiver,
                        new CommunicationIdFilter(GalaxyMonitorCommonDefinitions.MessagesIds.AccessDenied)
                    );
                }

                EnvironmentManager.Instance.TraceMessageCommunication = false;

                Logger.LogInfo(LogSources.MilestonePlugin_Client, "GalaxyMonitorSidePanelWpfUserControl - Init finished");
            }
        }

        public override void Close()
        {
        }

        private object AccessDenied_MessageReceiver(Message message, FQID destination, FQID sender)
        {
            // Message data is a JSON RequestResponseMessage with GalaxyId, Command and
            // MessageText fields; only MessageText is shown.
            dynamic notification = JObject.Parse(message.Data.ToString());

            string id = notification.GalaxyId;
            string command = notification.Command;
            string messageText = notification.MessageText;

            // Only the text reaches the user; the GalaxyId and Command values are not shown.
            ShowMessage(messageText);

            return null;
        }

        private void ShowMessage(string messageText)
        {
            SmartClientMessageData data = new SmartClientMessageData();
            // A new object is used as the MessageId, so no other notice shares this notice's id.
            data.MessageId = new object();
            data.Message = messageText;
            data.MessageType = SmartClientMessageDataType.Error;
            data.Priority = SmartClientMessageDataPriority.Low;
            data.IsClosable = true;

            var message = new Message(MessageId.SmartClient.SmartClientMessageCommand, data);
            EnvironmentManager.Instance.SendMessage(message);
        }
    }
}
