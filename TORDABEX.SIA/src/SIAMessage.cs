/*
 * Wraps one received frame laid out as a header byte, a block code byte, data bytes and a trailing
 * checksum byte, and pulls fields out of its data text. The frame comes in through a constructor
 * or RawMessage, and CheckChecksum validates the XOR checksum from SIAUtils and, on success,
 * caches the data bytes, data text and block code that the getters otherwise re-derive from
 * RawMessage on every call. Parse runs CheckChecksum first and then reads time, group, peripheral,
 * user, event code and zone from the cached text, turning the event code into a type through
 * SIAEvents.GetEventType. ToString also runs CheckChecksum, so formatting a message fills the same
 * caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;

namespace TORDABEX.SIA
{
    public class SIAMessage
    {
        /// <summary>
        /// Null until CheckChecksum succeeds; while null, BlockCode reads byte 1 of RawMessage on
        /// each call.
        /// </summary>
        private Constants.BlockCodes? _blockCode;
        /// <summary>
        /// Set only by CheckChecksum; while null or empty, DataAsString decodes RawMessage again on
        /// each call.
        /// </summary>
        string _dataAsString;
        byte[] _dataAsByte;

        /// <summary>
        /// Assigning a new frame here does not clear the values cached by an earlier CheckChecksum.
        /// </summary>
        public byte[] RawMessage { get; set; }

        //para effectuar el log
        public string RawMessageAsString { get { return ConvertNullByteToStringReadeable(RawMessage); } }

        /// <summary>
        /// The getter rebuilds the bytes from RawMessage on each read, from offset 2 up to but not
        /// including the last byte; a frame shorter than four bytes gives an empty array.
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] value;
                GetDataFromRawMessage(DATA_STARTPOSITION, out value);
                return value;
            }
            private set
            {
                _dataAsByte = value;
            }
        }
        /// <summary>
        /// Before a successful CheckChecksum this decodes the data bytes as ASCII, where bytes
        /// above 127 become '?' and zero bytes stay NUL characters; afterwards it returns the text
        /// CheckChecksum built, in which zero bytes read as backslash-zero.
        /// </summary>
        public string DataAsString
        {
            get
            {
                if (string.IsNullOrEmpty(_dataAsString))
                {
                    string value;
                    GetDataFromRawMessage(DATA_STARTPOSITION, out value);
                    return value;
                }
                return _dataAsString;
            }
            private set
            {
                _dataAsString = value;
            }
        }
        /// <summary>
        /// Returns the cached code when there is one; otherwise casts byte 1 of RawMessage, which
        /// yields an unnamed enum value for a byte not listed in BlockCodes, and Unknown when
        /// RawMessage is null or shorter than two bytes.
        /// </summary>
        public Constants.BlockCodes BlockCode
        {
            get
            {
                if (_blockCode.HasValue)
                {
                    return _blockCode.Value;
                }
                else
                {
                    byte value;
                    if (GetDataFromRawMessage(BLOCKCODE_STARTPOSITION, out value))
                    {
                        return (Constants.BlockCodes)value;
                    }
                    return Constants.BlockCodes.Unknown;
                }
            }
            private set
            {
                _blockCode = value;
            }
        }
        public string EventDescriptor { get; set; }
        /// <summary>
        /// EventCode through Minute are set only by Parse, field by field as it goes, so a Parse
        /// that returns false late can leave some already filled; fields whose marker is absent
        /// stay null.
        /// </summary>
        public string EventCode { get; private set; }
        public SIAEvents.EventTypes EventType { get; private set; }
        public EndPoint GalaxyEndPoint { get; set; }
        public string ZoneNumber { get; private set; }
        public string UserNumber { get; private set; }
        public string PeripheralNumber { get; private set; }
        public string GroupNumber { get; private set; }
        public string Hour { get; private set; }
        public string Minute { get; private set; }
        
        //posiciones
        public static int HEADER_START_POSITION1 { get { return HEADER_STARTPOSITION; } }

        //header has always 1 bytes.
        private const int HEADER_LENGTH = 1;
        /// <summary>
        /// Frame offsets: header at 0, block code at 1, data from 2 up to the checksum in the last
        /// byte.
        /// </summary>
        private const int HEADER_STARTPOSITION = 0;
        private const int BLOCKCODE_LENGTH = 1;
        private const int BLOCKCODE_STARTPOSITION = 1;
        private const int DATA_STARTPOSITION = 2;
        //checksum has always 1 bytes.
        private const int CHECKSUM_LENGTH = 1;

        public SIAMessage()
        {
        }
        public SIAMessage(byte[] message)
        {
            RawMessage = message;
        }
        /// <summary>
        /// ToArray copies the list, so later changes to the list do not reach the message.
        /// </summary>
        public SIAMessage(List<byte> message)
        {
            RawMessage = message.ToArray();
        }

        /// <summary>
        /// Recomputes the checksum over every byte but the last and compares it with the last byte.
        /// Example: for a frame 0x00, 0x40, X the sum is 0xFF^0x00=0xFF, then ^0x40=0xBF, so X must
        /// be 0xBF. On success value holds that checksum and the caches are filled; on a mismatch
        /// value is the byte found in the frame; for empty or too short input it is 0.
        /// </summary>
        public bool CheckChecksum(out byte value, out string checksumMessage)
        {
            if (RawMessage == null || RawMessage.Length == 0)
            {
                value = 0;
                checksumMessage = "Message is null or empty";
                return false;
            }

            // Three bytes is the minimum, since the data may be empty.
            if (RawMessage.Length - HEADER_LENGTH - BLOCKCODE_LENGTH - CHECKSUM_LENGTH < 0)
            {
                value = 0;
                checksumMessage = string.Format("Message has not enough bytes, it has to be: {0} for header, {1} for block code, X for data, {2} for checksum. Minimum: {3} bytes", HEADER_LENGTH, BLOCKCODE_LENGTH, CHECKSUM_LENGTH, HEADER_LENGTH + BLOCKCODE_LENGTH + CHECKSUM_LENGTH);
                return false;
            }

            // Take leaves out the checksum byte so it is not summed into itself.
            byte[] message = RawMessage.Take(RawMessage.Length - CHECKSUM_LENGTH).ToArray();
            byte checkSum = SIAUtils.CalculateChecksum(message, message.Length);

            byte messageCheckSum = RawMessage[RawMessage.Length - CHECKSUM_LENGTH];
            //Comprovar si checksum es correcte
            if (checkSum == messageCheckSum)
            {
                // For a three-byte frame the count is 0 and Data becomes an empty array.
                Data = RawMessage.ToList().GetRange(DATA_STARTPOSITION, RawMessage.Length - CHECKSUM_LENGTH - DATA_STARTPOSITION).ToArray();

                if (Data != null && Data.Length > 0)
                {
                    DataAsString = ConvertNullByteToStringReadeable(Data);
                }
                else
                {
                    DataAsString = "";
                }

                // Caching here means BlockCode stops reading RawMessage.
                BlockCode = (Constants.BlockCodes)RawMessage[BLOCKCODE_STARTPOSITION];


                value = checkSum;
                checksumMessage = "Checksum ok";
                return true;
            }
            else
            {
                value = messageCheckSum;
                checksumMessage = string.Format("Caculated checksum ({0}) doesn't match with the checksum of the message ({1})", checkSum, messageCheckSum);
                return false;
            }
        }


        /// <summary>
        /// A one-byte frame gives only the header part and a two-byte frame stops after the block
        /// code; longer frames add raw text, data text and the checksum outcome, ending with
        /// whatever CheckChecksum put in value.
        /// </summary>
        public override string ToString()
        {
            string msg = "";

            if (RawMessage == null || RawMessage.Length == 0)
            {
                return "Empty";
            }
            if (RawMessage.Length - HEADER_LENGTH >= 0)
            {
                msg += string.Format("Header: {0}", RawMessage[HEADER_STARTPOSITION]);
            }

            if (RawMessage.Length - HEADER_LENGTH - BLOCKCODE_LENGTH >= 0)
            {
                msg += string.Format("; block code: {0}({1})", BlockCode.ToString(), (char)RawMessage[BLOCKCODE_STARTPOSITION]);
            }
            else
            {
                return msg;
            }

            

            // A frame of header and block code alone has no data and no checksum byte.
            byte[] data = RawMessage.ToList().GetRange(DATA_STARTPOSITION, Math.Max(0, RawMessage.Length - CHECKSUM_LENGTH - DATA_STARTPOSITION)).ToArray();

            if (data != null && data.Length > 0)
            {
                // The data range only decides whether this part appears; the text printed is the
                // whole frame, header and checksum included.
                msg += "; rawdata: <<";
                msg += RawMessageAsString;
                msg += ">>";
            }
            else
            {
                msg += "; rawdata is null or empty";
            }
            // Read before the CheckChecksum call below, so for a message never checked this text
            // comes from the ASCII decoding in DataAsString.
            if (!string.IsNullOrEmpty(DataAsString))
            {
                msg += "; data: <<" + DataAsString + ">>";
            }
            byte checksumValue;
            string checkSumMessage;
            if (CheckChecksum(out checksumValue, out checkSumMessage))
            {
                msg += "; checksum ok";
            }
            else
            {
                msg += "; checksum wrong (" + checkSumMessage + ")";
            }
            msg += string.Format(" ({0})", checksumValue);

            return msg;
        }


        /// <summary>
        /// Returns false with a reason for a bad checksum, empty data or a last segment shorter
        /// than two characters, but throws ApplicationException from GetEventType for an unmapped
        /// event code, and ArgumentOutOfRangeException when a marker sits too near the end of the
        /// data for its fixed-width field.
        /// </summary>
        public bool Parse(out string errorMessage)
        {
            byte checksumValue;
            string checkSumMessage;
            if (!CheckChecksum(out checksumValue, out checkSumMessage))
            {
                errorMessage = checkSumMessage; 
                return false;
            }

            if (string.IsNullOrEmpty(DataAsString))
            {
                errorMessage = "Data is empty";
                return false;
            }

            int start;
            // A leading "ti12:34" gives Hour "12" and Minute "34". Without the "ti" prefix, or with
            // data shorter than 7 characters, both stay null.
            string time = DataAsString.Length >= 7 ? DataAsString.Substring(0, 7) : "";
            if(!string.IsNullOrEmpty(time))
            if (time[0] == 't' && time[1] == 'i')
            {
                Hour = time.Substring(2, 2);
                Minute = time.Substring(5, 2);
            }
            // Only matches after the first character count. Group fields are two characters and
            // peripheral and user fields three: "ti12:34/ri01/id005/BA0012" finds "/ri" at 7 and
            // "/id" at 12, giving GroupNumber "01" and UserNumber "005".
            if ((start = DataAsString.IndexOf("/ri")) > 0)
            {
                GroupNumber = DataAsString.Substring(start + 3, 2);
            }
            if ((start = DataAsString.IndexOf("/pi")) > 0)
            {
                PeripheralNumber = DataAsString.Substring(start + 3, 3);
            }
            if ((start = DataAsString.IndexOf("/id")) > 0)
            {
                UserNumber = DataAsString.Substring(start + 3, 3);
            }
            // The last '/' segment holds the event code and then the zone, of up to four
            // characters. For "BA0012", EventCode is "BA" and ZoneNumber is "0012".
            string[] segments = DataAsString.Split('/');
            // Split always returns at least one element, so data without any '/' is treated whole
            // as the last segment.
            string lastSegment = segments[segments.Length - 1];
            if (lastSegment.Length < 2)
            {
                errorMessage = "The last segment of the data has no event code";
                return false;
            }
            EventCode = lastSegment.Substring(0, 2);
            // GetEventType ignores case, but EventCode keeps the case found in the data.
            EventType= SIAEvents.GetEventType(EventCode);
            if (lastSegment.Length > 2)
            {
                // Longer zones are cut to four characters: "BA001234" gives "0012".
                ZoneNumber = lastSegment.Substring(2, Math.Min(4, lastSegment.Length - 2));
            }
            errorMessage = "";

            return true;
        }
   

        /// <summary>
        /// Each byte becomes the char with the same number, so bytes 128 to 255 map to Latin-1
        /// characters, while a zero byte becomes the two characters backslash and 0 to keep log
        /// output printable. Null gives an empty string.
        /// </summary>
        public static string ConvertNullByteToStringReadeable(byte[] bytes)
        {
            string s = "";
            if (bytes != null)
            {
                for (int x = 0; x < bytes.Length; x++)
                {
                    if (bytes[x] == 0)
                    {
                        s += "\\0";
                    }
                    else
                    {
                        s += ((char)bytes[x]).ToString();
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Single-byte read: false and 0 when RawMessage is null or has no byte at position.
        /// </summary>
        private bool GetDataFromRawMessage(int position, out byte data)
        {
            if (RawMessage == null)
            {
                data = 0;
                return false;
            }
            if (RawMessage.Length < (position + 1))
            {
                data = 0;
                return false;
            }

            data = RawMessage[position];
            return true;
        }

        /// <summary>
        /// On failure this decodes an empty array, so data becomes an empty string alongside the
        /// false result.
        /// </summary>
        private bool GetDataFromRawMessage(int position, out string data)
        {
            byte[] bytes;
            bool toReturn = GetDataFromRawMessage(position, out bytes);
            data = Encoding.ASCII.GetString(bytes);

            return toReturn;
        }

        /// <summary>
        /// Needs at least one byte between position and the checksum, so for position 2 the frame
        /// must be four bytes or longer. SubArray treats its end index as exclusive, which keeps
        /// the checksum out of the result.
        /// </summary>
        private bool GetDataFromRawMessage(int position, out byte[] data)
        {
            if (RawMessage == null)
            {
                data = new byte[] { };
                return false;
            }
            if (RawMessage.Length - CHECKSUM_LENGTH < (position + 1))
            {
                data = new byte[] { };
                return false;
            }
            data = SIAUtils.SubArray(RawMessage, position, RawMessage.Length - CHECKSUM_LENGTH);
            return true;
        }
    }
}
