/*
 * Holds one test's samples, labels and analysis settings, and moves them between a byte buffer and
 * these members. ReadFile parses the sample block that both analysis layouts start with and
 * returns the offset after it. ReadFileOldP and ReadFileP pass that offset to ReadLabels and then
 * read the settings their layout carries. WriteFileP writes back the layout ReadFileP reads and
 * uses all three NewWaveOperates entries, which ReadFileP sets and ClearTextData leaves null.
 * Reading appends to the lists, so ClearTextData, which the constructor also runs, is the reset
 * between files.
 */
using System;
using System.Collections.Generic;

namespace ZALLALIA
{
    /// <summary>
    /// 测试数据: the section at offset 533. It starts with the sample count and five floats a
    /// sample (depth 1, depth 2, X, Y, Z). An analysed .RCTP file goes on with the labels (count,
    /// then index and a reserved Int32 each), the smoothing amount and type, the gain, the design
    /// length, design cage length and hole-to-pile distance, a reserved Int32, and for each of the
    /// three views the top cut, bottom cut and scale count, then start, end, max and min of each
    /// scale. The older .RCTP layout ends after the labels with the smoothing amount.
    /// </summary>
    public class TestData
    {
        /// <summary>
        /// Depth 1 of each sample; it has no accessor, so in this class it is only read in and
        /// written back, in step with the public lists.
        /// </summary>
        private List<float> depth1 = new List<float>();

        /// <summary>
        /// Sample count as read from the file; WriteFileP writes this many entries from each of the
        /// five lists, so it must not exceed their counts.
        /// </summary>
        public int DataNumber { get; set; }
        public List<float> Depth2 { get; set; }
        public List<float> X { get; set; }
        public List<float> Y { get; set; }
        public List<float> Z { get; set; }
        /// <summary>
        /// One Int32 per label; the file stores each one with a second Int32 that is dropped on
        /// reading and written back as 0.
        /// </summary>
        public List<int> LabeLineDepthindex { get; set; }
        public int DataSmooth { get; set; }
        public Smooth ESmooth { get; set; }
        /// <summary>
        /// Defaults to 1 after ClearTextData, and the old layout leaves that default in place.
        /// </summary>
        public int Int32Eincrease { get; set; }
        public float _DesignLength;
        public float _DesigneLLength;
        public float _HoleToPileDistance;
        /// <summary>
        /// One entry per view, three in all; they are null after ClearTextData until ReadFileP
        /// fills them, and WriteFileP needs all three set.
        /// </summary>
        public NewWaveOperate[] NewWaveOperates { get; set; }

        public TestData()
        {
            // Starting from the cleared state means no list is null and NewWaveOperates already
            // has its three slots.
            ClearTextData();
        }

        /// <summary>
        /// 清除所有测试数据
        /// </summary>
        public void ClearTextData()
        {
            // New lists replace the old ones rather than being cleared, so a list a caller still
            // holds keeps its old contents.
            DataNumber = 0;
            depth1 = new List<float>();
            Depth2 = new List<float>();
            X = new List<float>();
            Y = new List<float>();
            Z = new List<float>();
            LabeLineDepthindex = new List<int>();
            DataSmooth = 0;
            ESmooth = Smooth.MoveSmooth;
            Int32Eincrease = 1;
            _DesignLength = 0;
            _DesigneLLength = 0;
            _HoleToPileDistance = 0;
            NewWaveOperates = new NewWaveOperate[3];
        }

        /// <summary>
        /// 读取原始测试文件(.RCT)的数据, returns the offset after the samples
        /// </summary>
        public int ReadFile(byte[] buffer, int offset)
        {
            // Each sample is five 4-byte values, 20 bytes in all; 100 samples take 4 + 2000 bytes,
            // so the method returns offset + 2004.
            DataNumber = BitConverter.ToInt32(buffer, offset);
            offset += 4;
            // Lists are appended to, not reset, so reading a second file without ClearTextData
            // puts its samples after the first file's; a count of 0 or less reads nothing.
            for (int i = 0; i < DataNumber; i++)
            {
                depth1.Add(BitConverter.ToSingle(buffer, offset));
                Depth2.Add(BitConverter.ToSingle(buffer, offset + 4));
                X.Add(BitConverter.ToSingle(buffer, offset + 8));
                Y.Add(BitConverter.ToSingle(buffer, offset + 12));
                Z.Add(BitConverter.ToSingle(buffer, offset + 16));
                offset += 20;
            }
            return offset;
        }

        /// <summary>
        /// 读取旧版分析文件: samples, labels and the smoothing amount
        /// </summary>
        public void ReadFileOldP(byte[] buffer, int offset)
        {
            // Only DataSmooth follows the labels here; ESmooth, the gain, the lengths and
            // NewWaveOperates keep the values they had, which are the ClearTextData defaults on a
            // fresh object.
            offset = ReadLabels(buffer, ReadFile(buffer, offset));
            DataSmooth = BitConverter.ToInt32(buffer, offset);
        }

        /// <summary>
        /// 读取分析文件(.RCTP); a buffer in the older layout runs out and throws ArgumentException
        /// </summary>
        public void ReadFileP(byte[] buffer, int offset)
        {
            offset = ReadLabels(buffer, ReadFile(buffer, offset));
            // The fixed block after the labels is 28 bytes: six values at +0 to +20, then a
            // reserved Int32 at +24 that is skipped.
            DataSmooth = BitConverter.ToInt32(buffer, offset);
            // The raw Int32 is cast as it is, so a number outside Smooth's two members is kept
            // unchanged.
            ESmooth = (Smooth)BitConverter.ToInt32(buffer, offset + 4);
            Int32Eincrease = BitConverter.ToInt32(buffer, offset + 8);
            _DesignLength = BitConverter.ToSingle(buffer, offset + 12);
            _DesigneLLength = BitConverter.ToSingle(buffer, offset + 16);
            _HoleToPileDistance = BitConverter.ToSingle(buffer, offset + 20);
            offset += 28;
            for (int i = 0; i < 3; i++)
            {
                NewWaveOperate operate = new NewWaveOperate();
                operate.TopEliminateSignalIndex = BitConverter.ToInt32(buffer, offset);
                operate.BottomEliminateSignalIndex = BitConverter.ToInt32(buffer, offset + 4);
                // Each view takes 12 bytes plus 16 per scale; a view with 2 scales takes 44 bytes.
                int scaleCount = BitConverter.ToInt32(buffer, offset + 8);
                offset += 12;
                for (int j = 0; j < scaleCount; j++)
                {
                    operate.LocalScaleMethods.Add(new LocalScaleMethod
                    {
                        LocalScaleStartIndex = BitConverter.ToInt32(buffer, offset),
                        LocalScaleEndIndex = BitConverter.ToInt32(buffer, offset + 4),
                        LocalScaleMax = BitConverter.ToSingle(buffer, offset + 8),
                        LocalScaleMin = BitConverter.ToSingle(buffer, offset + 12)
                    });
                    offset += 16;
                }
                NewWaveOperates[i] = operate;
            }
        }

        private int ReadLabels(byte[] buffer, int offset)
        {
            // Each label takes 8 bytes, its index and a reserved Int32 that is skipped; 3 labels
            // take 4 + 24 = 28 bytes.
            int labelCount = BitConverter.ToInt32(buffer, offset);
            offset += 4;
            for (int i = 0; i < labelCount; i++)
            {
                LabeLineDepthindex.Add(BitConverter.ToInt32(buffer, offset));
                offset += 8;
            }
            return offset;
        }

        /// <summary>
        /// 分析数据写入到缓冲区, in the layout ReadFileP reads
        /// </summary>
        public bool WriteFileP(ref byte[] buffer, int offset)
        {
            // The buffer is written in place and never resized, so the caller must size it first:
            // 4 + 20 per sample, 4 + 8 per label, 28, then 12 + 16 per scale for each view. With
            // 100 samples, 2 labels and no scales that is 2004 + 20 + 28 + 36 = 2088 bytes from
            // offset.
            MyBitConvert.Int32InBytes(DataNumber, buffer, offset);
            offset += 4;
            for (int i = 0; i < DataNumber; i++)
            {
                MyBitConvert.SingleInBytes(depth1[i], buffer, offset);
                MyBitConvert.SingleInBytes(Depth2[i], buffer, offset + 4);
                MyBitConvert.SingleInBytes(X[i], buffer, offset + 8);
                MyBitConvert.SingleInBytes(Y[i], buffer, offset + 12);
                MyBitConvert.SingleInBytes(Z[i], buffer, offset + 16);
                offset += 20;
            }
            MyBitConvert.Int32InBytes(LabeLineDepthindex.Count, buffer, offset);
            offset += 4;
            for (int i = 0; i < LabeLineDepthindex.Count; i++)
            {
                MyBitConvert.Int32InBytes(LabeLineDepthindex[i], buffer, offset);
                // The reserved half of each label is written as 0, not as the value that was read.
                MyBitConvert.Int32InBytes(0, buffer, offset + 4);
                offset += 8;
            }
            MyBitConvert.Int32InBytes(DataSmooth, buffer, offset);
            MyBitConvert.Int32InBytes((int)ESmooth, buffer, offset + 4);
            MyBitConvert.Int32InBytes(Int32Eincrease, buffer, offset + 8);
            MyBitConvert.SingleInBytes(_DesignLength, buffer, offset + 12);
            MyBitConvert.SingleInBytes(_DesigneLLength, buffer, offset + 16);
            MyBitConvert.SingleInBytes(_HoleToPileDistance, buffer, offset + 20);
            // The reserved slot at +24 is written as 0.
            MyBitConvert.Int32InBytes(0, buffer, offset + 24);
            offset += 28;
            for (int i = 0; i < 3; i++)
            {
                // All three entries must be non-null here.
                NewWaveOperate operate = NewWaveOperates[i];
                MyBitConvert.Int32InBytes(operate.TopEliminateSignalIndex, buffer, offset);
                MyBitConvert.Int32InBytes(operate.BottomEliminateSignalIndex, buffer, offset + 4);
                MyBitConvert.Int32InBytes(operate.LocalScaleMethods.Count, buffer, offset + 8);
                offset += 12;
                foreach (LocalScaleMethod method in operate.LocalScaleMethods)
                {
                    MyBitConvert.Int32InBytes(method.LocalScaleStartIndex, buffer, offset);
                    MyBitConvert.Int32InBytes(method.LocalScaleEndIndex, buffer, offset + 4);
                    MyBitConvert.SingleInBytes(method.LocalScaleMax, buffer, offset + 8);
                    MyBitConvert.SingleInBytes(method.LocalScaleMin, buffer, offset + 12);
                    offset += 16;
                }
            }
            // Always returns true; a failure shows up as an exception instead, and the end offset
            // is not returned.
            return true;
        }
    }
}
