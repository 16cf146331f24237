using System;

namespace ZALLALIA
{
    /// <summary>
    /// 测试基本参数: the 34-byte section at offset 499. Direction is one byte (0 上行, 1 下行),
    /// then Shift (mm), the hole-to-pile horizontal distance, the offset angle and the pile
    /// diameter as Int32; the last 17 bytes are reserved and written back as read.
    /// </summary>
    public class TestBaseArgs
    {
        private byte[] reserve = new byte[17];

        public byte Direction { get; set; }
        public int Shift { get; set; }
        public int HolePileHoridis { get; set; }
        public int OffsetAngle { get; set; }
        public int PileDiameter { get; set; }

        /// <summary>
        /// 从文件中读取测试基本参数
        /// </summary>
        public bool ReadFile(byte[] buffer, int offset)
        {
            bool ret = true;
            Direction = buffer[offset];
            Shift = BitConverter.ToInt32(buffer, offset + 1);
            HolePileHoridis = BitConverter.ToInt32(buffer, offset + 5);
            OffsetAngle = BitConverter.ToInt32(buffer, offset + 9);
            PileDiameter = BitConverter.ToInt32(buffer, offset + 13);
            Array.Copy(buffer, offset + 17, reserve, 0, reserve.Length);
            return ret;
        }

        /// <summary>
        /// 测试基本参数写入到缓冲区
        /// </summary>
        public bool WriteFile(ref byte[] buffer, int offset)
        {
            buffer[offset] = Direction;
            MyBitConvert.Int32InBytes(Shift, buffer, offset + 1);
            MyBitConvert.Int32InBytes(HolePileHoridis, buffer, offset + 5);
            MyBitConvert.Int32InBytes(OffsetAngle, buffer, offset + 9);
            MyBitConvert.Int32InBytes(PileDiameter, buffer, offset + 13);
            Array.Copy(reserve, 0, buffer, offset + 17, reserve.Length);
            return true;
        }
    }
}
