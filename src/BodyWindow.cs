/*
 * A MessageWindow subclass that, in this code, supplies byte-sized min/max helpers and a converter
 * from a zero-terminated byte buffer to a string. The converter works through two static fields
 * shared by every caller.
 */
using System;
using System.Text;
using Microsoft.WindowsCE.Forms;

namespace BCD.net
{
    class BodyWindow : MessageWindow
    {
        /// <summary>
        /// Convert.ToByte throws OverflowException when the chosen value is outside 0 to 255:
        /// max(300, 5) throws, while max(200, 5) returns 200.
        /// </summary>
        public byte max(int a, int b)
        {
            return a > b ? Convert.ToByte(a) : Convert.ToByte(b);
        }
        public byte min(int a, int b)
        {
            return a < b ? Convert.ToByte(a) : Convert.ToByte(b);
        }

        ~BodyWindow() {}

        private static string m_StrBarCodeData;
        private static uint m_unLen;

        private static string Chr(int asciiCode)
        {
            if (asciiCode >= 0 && asciiCode <= 255)
            {
                // Each byte keeps its value as a char; ASCII decoding would turn 128-255 into '?'.
                return ((char)asciiCode).ToString();
            }
            else
            {
                throw new System.ApplicationException("ASCII Code is not valid.");
            }
        }
        /// <summary>
        /// For {65, 66, 0, 67}, it appends A, B and a zero char, breaks with m_unLen at 2, and
        /// Substring trims the result to "AB".
        /// </summary>
        public static string ByteToString(byte[] InBytes)
        {
            m_StrBarCodeData = "";
            m_unLen = 0;
            foreach (byte InByte in InBytes)
            {
                m_StrBarCodeData = m_StrBarCodeData + Chr(InByte);
                if (InByte == 0) break;
                m_unLen++;
            }

            m_StrBarCodeData = m_StrBarCodeData.Substring(0, (int)m_unLen);
            return m_StrBarCodeData;
        }
    }
}
