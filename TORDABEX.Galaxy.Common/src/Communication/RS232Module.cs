using System.IO;
using System.IO.Ports;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.Configurations;

namespace TORDABEX.Galaxy.Communication
{
    /// <summary>
    /// Serial link to the panel on RS232_PortName, with the port settings of the panel item.
    /// </summary>
    internal class RS232Module : CommunicationModule
    {
        private readonly GalaxySettings settings;
        private SerialPort port;

        internal RS232Module(GalaxySettings settings)
        {
            this.settings = settings;
        }

        internal override string Description => settings.RS232_PortName;

        /// <summary>
        /// A timeout that is not positive in the settings (0 would fail every read at once) falls
        /// back to DEFAULT_TIMEOUT.
        /// </summary>
        internal override Stream Open()
        {
            Close();

            var serial = new SerialPort(settings.RS232_PortName, settings.RS232_BaudRate, settings.RS232_Parity, settings.RS232_Databits, settings.RS232_StopBits)
            {
                Handshake = settings.RS232_Handshake,
                ReadTimeout = settings.RS232_ReadTimeout > 0 ? settings.RS232_ReadTimeout : DEFAULT_TIMEOUT,
                WriteTimeout = settings.RS232_WriteTimeout > 0 ? settings.RS232_WriteTimeout : DEFAULT_TIMEOUT,
            };

            try
            {
                serial.Open();
                serial.DiscardInBuffer();
                serial.DiscardOutBuffer();

                port = serial;
                Logger.LogDebug(LoggerDefinitions.LogSources.RS232Module, $"Opened {Description} ({settings.RS232_BaudRate} {settings.RS232_Parity} {settings.RS232_Databits} {settings.RS232_StopBits}, handshake {settings.RS232_Handshake})");
                return serial.BaseStream;
            }
            catch
            {
                serial.Dispose();
                throw;
            }
        }

        /// <summary>
        /// A serial line has no peer close to detect; stray bytes (a late answer to a request that
        /// timed out) are dropped so they are not taken for the next answer.
        /// </summary>
        internal override bool IsReadyForRequest()
        {
            if (port == null || !port.IsOpen)
            {
                return false;
            }

            if (port.BytesToRead > 0)
            {
                Logger.LogError(LoggerDefinitions.LogSources.RS232Module, $"Dropping {port.BytesToRead} unexpected bytes waiting on {Description}");
                port.DiscardInBuffer();
            }
            return true;
        }

        internal override void Close()
        {
            if (port != null)
            {
                port.Dispose();
                port = null;
                Logger.LogDebug(LoggerDefinitions.LogSources.RS232Module, $"{Description} closed");
            }
        }
    }
}
