/*
 * Extension helpers on byte arrays: the XOR checksum that SIAMessage verifies and
 * SIAMessageBuilder appends, and two ways to copy part of an array. None of them modify the input
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORDABEX.SIA
{
    public static class SIAUtils
    {
        /// <summary>
        /// El method aplica l'algoritme del XOR per realitzar el comput dels primers msgLength bytes de la trama tal i com descriu
        /// el document de disseny de la comunicacio del manual de la Dimension
        /// </summary>
        public static byte CalculateChecksum(this byte[] msg, int msgLength)
        {
            if (msg == null )
            {
                throw new ArgumentException("Parameter 'msg' can't be null");
            }

            if (msg.Length < msgLength)
            {
                throw new ArgumentException(string.Format("Parameter 'msg' has to have at least {0} elements",msgLength));
            }

            // Seeded with 0xFF, so msgLength 0 returns 0xFF; for bytes 0x01, 0x02 the sum is
            // 0xFF^0x01=0xFE, then ^0x02=0xFC.
            byte checksum = 0xFF;
            for (int i = 0; i < msgLength; i++)
            {
                checksum = (byte)(checksum ^ msg[i]);
            }
            return checksum;
        }


        /// <summary>
        /// Returns the bytes after the first one equal to the splitter's char value; later equal
        /// bytes are kept. No match or null input gives an empty array. Example: 1,5,2,5,3 split on
        /// (char)5 gives 2,5,3.
        /// </summary>
        public static byte[] SubArray(this byte[] bytes, char splitter)
        {
            if (bytes == null)
            {
                return new byte[] { };
            }
            List<byte> list = new List<byte>();
            bool splitterFound = false;
            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = bytes[i];
                if (!splitterFound && b == splitter)
                {
                    splitterFound = true;
                }
                else if (splitterFound)
                {
                    list.Add(b);
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// Copies from startIndex up to but not including lastIndex, and lastIndex must be below
        /// bytes.Length; equal indices give an empty array. Example: 10,20,30,40 with 1 and 3 gives
        /// 20,30.
        /// </summary>
        public static byte[] SubArray(this byte[] bytes, int startIndex, int lastIndex)
        {
            if (bytes == null)
            {
                throw new ArgumentException("Parameters 'bytes' can't be empty");
            }
            if (bytes.Length == 0)
            {
                throw new ArgumentException("Parameters 'bytes' has to have elements");
            }
            if (startIndex > lastIndex)
            {
                throw new ArgumentException("Start index has to be lower than last index");
            }
            if (bytes.Length < lastIndex+1)
            {
                throw new ArgumentException("Last index has to be lower than length of byte array");
            }
            byte[] newBytes = new byte[lastIndex - startIndex];
            for (int i = startIndex; i < lastIndex; i++)
            {
                newBytes[i - startIndex] =bytes[i];
            }
            return newBytes;
        }
    }
}
