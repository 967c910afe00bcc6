namespace TORDABEX.SIA
{
    /// <summary>
    /// All the methods are public but are not thread safe.
    /// </summary>
    public class SIAMessageBuilder
    {
        
        public static bool CreateMessage(Constants.BlockCodes blockCode, string data, out byte[] completeSIAMessage, out string errorMessage)
        {
            return CreateMessage(true, blockCode, data, out completeSIAMessage, out errorMessage);
        }

        /// <summary>
        /// The output is the header, the block code, one byte per data character, and the checksum,
        /// so its length is data length plus 3. Each char is cast to byte, which keeps only its low
        /// 8 bits. A null data string gives a 3-byte frame. Data of more than 63 characters, which
        /// the 6 length bits of the header can't hold, gives false and no frame.
        /// </summary>
        public static bool CreateMessage(bool ackrequest,Constants.BlockCodes blockCode, string data, out byte[] completeSIAMessage, out string errorMessage)
        {
            int length;
            if (data == null)
            {
                length = 0;
            }
            else
            {
                length = data.Length;
            }
            if (length > 63)
            {
                completeSIAMessage = null;
                errorMessage = string.Format("Data has {0} characters, a frame carries at most 63", length);
                return false;
            }

            completeSIAMessage = new byte[2 + length + 1];
            completeSIAMessage[0] =CreateHeader(length, ackrequest);
            completeSIAMessage[1] = (byte)blockCode;

            if (data != null)
            {
                int i = 2;
                foreach (char c in data.ToCharArray())
                {
                    completeSIAMessage[i] = (byte)c;
                    i++;
                }
            }
            // The checksum covers every byte before it, including the header.
            completeSIAMessage[completeSIAMessage.Length - 1] = SIAUtils.CalculateChecksum(completeSIAMessage, completeSIAMessage.Length - 1);

            errorMessage = "";
            return true;
        }

        //A continuaciò em de calcular els bits que indiquen la longitud del missatge i si s'ha de respondre aquest
        // El bit de la posiciò 6 si val 1 => indica que s'ha de fer un ack
        private static byte CreateHeader(int length, bool ackrequest)
        {
            int ack;
            if (ackrequest)
            {
                ack = 64;
            }
            else
            {
                ack = 0;
            }
            
            // Adds 64 (bit 6) to the data length when an ack is requested. For example, 10 data
            // bytes with an ack give a header of 74.
            return (byte)(length + ack);
        }

        
    }
}
