/*
 * Writes int, float, double, long and bool values into a caller's byte array at a given offset
 * using BitConverter, so the bytes come out in the machine's byte order. Each method first checks
 * that the value fits between startIndex and the end of the array. If it does not, the method
 * returns 0 and writes nothing. Otherwise it returns the number of bytes written, which a caller
 * can add to its offset to pack several values one after another.
 */
using System;

namespace ZALLALIA
{
    public static class MyBitConvert
    {
        /// <summary>
        /// Convert int value to bytes
        /// </summary>
        public static int Int32InBytes(int value, byte[] bytes, int startIndex)
        {
            // For a 6-byte array and startIndex 3, 3 + 4 exceeds 6, so nothing is copied and 0
            // comes back.
            if (System.Buffer.ByteLength(bytes) < startIndex + 4)
            {
                return 0;
            }

            int nLength = 4;
            byte[] tmpbytes = new byte[nLength];

            tmpbytes = BitConverter.GetBytes(value);
            // CopyTo writes all four bytes starting at startIndex, and the bytes before and after
            // are left as they were.
            tmpbytes.CopyTo(bytes, startIndex);

            return nLength;
        }

        public static int SingleInBytes(float value, byte[] bytes, int startIndex)
        {
            if (System.Buffer.ByteLength(bytes) < startIndex + 4)
            {
                return 0;
            }

            int nLength = 4;
            byte[] tmpbytes = new byte[nLength];

            tmpbytes = BitConverter.GetBytes(value);
            tmpbytes.CopyTo(bytes, startIndex);

            return nLength;
        }

        public static int DoubleInBytes(double value, byte[] bytes, int startIndex)
        {
            if (System.Buffer.ByteLength(bytes) < startIndex + 8)
            {
                return 0;
            }

            int nLength = 8;
            byte[] tmpbytes = new byte[nLength];

            tmpbytes = BitConverter.GetBytes(value);
            tmpbytes.CopyTo(bytes, startIndex);

            return nLength;
        }

        public static int LongInBytes(long value, byte[] bytes, int startIndex)
        {
            if (System.Buffer.ByteLength(bytes) < startIndex + 8)
            {
                return 0;
            }

            int nLength = 8;
            byte[] tmpbytes = new byte[nLength];

            tmpbytes = BitConverter.GetBytes(value);
            tmpbytes.CopyTo(bytes, startIndex);

            return nLength;
        }

        /// <summary>
        /// 去掉了位置判定，用户扩展判定位
        /// </summary>
        public static int BooleanInBytes(bool value, byte[] bytes, int startIndex)
        {
            if (System.Buffer.ByteLength(bytes) < startIndex + 1)
            {
                return 0;
            }

            int nLength = 1;
            byte[] tmpbytes = new byte[nLength];

            // A bool becomes a single byte, 1 for true and 0 for false.
            tmpbytes = BitConverter.GetBytes(value);
            tmpbytes.CopyTo(bytes, startIndex);
            return nLength;
        }
    }
}
