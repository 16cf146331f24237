using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace ZALLALIA.Tests
{
    /// <summary>
    /// The file sections as CAppFile reads and writes them, at its offsets.
    /// </summary>
    public class FileSectionTests
    {
        private const int TestDataOffset = 533;

        // A .RCT body: the sample count, then depth 1, depth 2, X, Y, Z for each sample.
        private static byte[] RctBuffer(params float[][] samples)
        {
            byte[] buffer = new byte[TestDataOffset + 4 + samples.Length * 20];
            BitConverter.GetBytes(samples.Length).CopyTo(buffer, TestDataOffset);
            for (int i = 0; i < samples.Length; i++)
                for (int j = 0; j < 5; j++)
                    BitConverter.GetBytes(samples[i][j]).CopyTo(buffer, TestDataOffset + 4 + i * 20 + j * 4);
            return buffer;
        }

        private static readonly float[][] Samples =
        {
            new float[] { 0.1f, 1.0f, 10f, 20f, 30f },
            new float[] { 0.2f, 2.0f, 11f, 21f, 31f },
            new float[] { 0.3f, 3.0f, 12f, 22f, 32f },
        };

        [Fact]
        public void HeaderCheckWantsTheWholeMagicAndTheSectionOffsets()
        {
            System.Reflection.MethodInfo isFileWrong = typeof(CAppFile).GetMethod("IsFileWrong", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Func<string, int, bool> check = (magic, dataOffset) =>
            {
                byte[] buffer = new byte[TestDataOffset];
                Encoding.ASCII.GetBytes(magic).CopyTo(buffer, 0);
                BitConverter.GetBytes(80).CopyTo(buffer, 40);
                BitConverter.GetBytes(499).CopyTo(buffer, 44);
                BitConverter.GetBytes(dataOffset).CopyTo(buffer, 76);
                return (bool)isFileWrong.Invoke(new CAppFile(), new object[] { buffer });
            };

            Assert.True(check("IXREMEX-V1.0", TestDataOffset));
            Assert.False(check("IXRXXXX-V1.0", TestDataOffset));
            Assert.False(check("IXREMEX-V1.0", 534));
        }

        [Fact]
        public void RctSamplesAreReadIntoDepthAndFieldLists()
        {
            TestData data = new TestData();
            data.ReadFile(RctBuffer(Samples), TestDataOffset);

            Assert.Equal(3, data.DataNumber);
            Assert.Equal(new List<float> { 1f, 2f, 3f }, data.Depth2);
            Assert.Equal(new List<float> { 10f, 11f, 12f }, data.X);
            Assert.Equal(new List<float> { 20f, 21f, 22f }, data.Y);
            Assert.Equal(new List<float> { 30f, 31f, 32f }, data.Z);
        }

        [Fact]
        public void RctpWrittenAtSaveAsFileSizesReadsBackEveryField()
        {
            TestData written = new TestData();
            written.ReadFile(RctBuffer(Samples), TestDataOffset);
            written.LabeLineDepthindex = new List<int> { 4, 7 };
            written.DataSmooth = 3;
            written.ESmooth = Smooth.InsertSmooth;
            written.Int32Eincrease = 5;
            written._DesignLength = 12.5f;
            written._DesigneLLength = 10.25f;
            written._HoleToPileDistance = -1.5f;
            for (int i = 0; i < 3; i++)
            {
                written.NewWaveOperates[i] = new NewWaveOperate { TopEliminateSignalIndex = -1, BottomEliminateSignalIndex = 3 };
            }
            written.NewWaveOperates[1].TopEliminateSignalIndex = 1;
            written.NewWaveOperates[2].LocalScaleMethods.Add(new LocalScaleMethod
            {
                LocalScaleStartIndex = 0, LocalScaleEndIndex = 2, LocalScaleMax = 8.5f, LocalScaleMin = -2.5f
            });

            // The size CAppFile.SaveAsFile gives the buffer.
            int scaleLength = (3 + 0) * 4 + (3 + 0) * 4 + (3 + 1 * 4) * 4;
            int length = TestDataOffset + (4 + 3 * 20) + (4 + 2 * 8) + 8 + 4 + 12 + 4 + scaleLength;
            byte[] buffer = new byte[length];
            written.WriteFileP(ref buffer, TestDataOffset);

            TestData read = new TestData();
            read.ReadFileP(buffer, TestDataOffset);

            Assert.Equal(written.Depth2, read.Depth2);
            Assert.Equal(written.X, read.X);
            Assert.Equal(written.Y, read.Y);
            Assert.Equal(written.Z, read.Z);
            Assert.Equal(new List<int> { 4, 7 }, read.LabeLineDepthindex);
            Assert.Equal(3, read.DataSmooth);
            Assert.Equal(Smooth.InsertSmooth, read.ESmooth);
            Assert.Equal(5, read.Int32Eincrease);
            Assert.Equal(12.5f, read._DesignLength);
            Assert.Equal(10.25f, read._DesigneLLength);
            Assert.Equal(-1.5f, read._HoleToPileDistance);
            Assert.Equal(1, read.NewWaveOperates[1].TopEliminateSignalIndex);
            Assert.Equal(3, read.NewWaveOperates[1].BottomEliminateSignalIndex);
            Assert.Empty(read.NewWaveOperates[0].LocalScaleMethods);
            LocalScaleMethod scale = Assert.Single(read.NewWaveOperates[2].LocalScaleMethods);
            Assert.Equal(0, scale.LocalScaleStartIndex);
            Assert.Equal(2, scale.LocalScaleEndIndex);
            Assert.Equal(8.5f, scale.LocalScaleMax);
            Assert.Equal(-2.5f, scale.LocalScaleMin);
        }

        [Fact]
        public void OldRctpLayoutFailsTheNewReaderAndReadsWithTheOldOne()
        {
            // samples, one label, then only the smoothing amount
            byte[] rct = RctBuffer(Samples);
            byte[] buffer = new byte[rct.Length + 4 + 8 + 4];
            rct.CopyTo(buffer, 0);
            BitConverter.GetBytes(1).CopyTo(buffer, rct.Length);
            BitConverter.GetBytes(2).CopyTo(buffer, rct.Length + 4);
            BitConverter.GetBytes(6).CopyTo(buffer, rct.Length + 12);

            TestData data = new TestData();
            Assert.ThrowsAny<SystemException>(() => data.ReadFileP(buffer, TestDataOffset));

            data.ClearTextData();
            data.ReadFileOldP(buffer, TestDataOffset);
            Assert.Equal(3, data.DataNumber);
            Assert.Equal(new List<int> { 2 }, data.LabeLineDepthindex);
            Assert.Equal(6, data.DataSmooth);
        }

        [Fact]
        public void TestBaseArgsRoundTripAtItsOffsetAndKeepsTheNextSection()
        {
            byte[] buffer = new byte[TestDataOffset + 4];
            BitConverter.GetBytes(77).CopyTo(buffer, TestDataOffset);
            TestBaseArgs args = new TestBaseArgs { Direction = (byte)Direction.Up, Shift = 100, HolePileHoridis = 350, OffsetAngle = 270, PileDiameter = 1200 };
            args.WriteFile(ref buffer, 499);

            TestBaseArgs read = new TestBaseArgs();
            read.ReadFile(buffer, 499);
            Assert.Equal((byte)Direction.Up, read.Direction);
            Assert.Equal(100, read.Shift);
            Assert.Equal(350, read.HolePileHoridis);
            Assert.Equal(270, read.OffsetAngle);
            Assert.Equal(1200, read.PileDiameter);
            Assert.Equal(77, BitConverter.ToInt32(buffer, TestDataOffset));
        }

        [Fact]
        public void ProjectInfoRoundTripsGb2312TextInItsFields()
        {
            byte[] buffer = new byte[TestDataOffset];
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = 32;
            ProjectInfo info = new ProjectInfo { ProName = "桥梁工程", PileId = "ZK-12", TestPople = "张三", TestDate = "2026-12-01 08:30:00" };
            info.WriteFile(ref buffer, 80);

            ProjectInfo read = new ProjectInfo();
            read.ReadFile(buffer, 80);
            Assert.Equal("桥梁工程", read.ProName);
            Assert.Equal("ZK-12", read.PileId);
            Assert.Equal("张三", read.TestPople);
            Assert.Equal("2026-12-01 08:30:00", read.TestDate);
            Assert.Equal(8, Encoding.GetEncoding("GB2312").GetByteCount(read.ProName));

            // 41 characters take 82 bytes: the name keeps the 40 that fit, and the pile id after it stays whole
            info = new ProjectInfo { ProName = new string('桥', 41), TestDate = "2026-12-01 08:30:00" };
            info.WriteFile(ref buffer, 80);
            read.ReadFile(buffer, 80);
            Assert.Equal(new string('桥', 40), read.ProName);
            Assert.Equal("ZK-12", read.PileId);
        }
    }
}
