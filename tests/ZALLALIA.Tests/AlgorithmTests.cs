using System;
using Xunit;

namespace ZALLALIA.Tests
{
    public class AlgorithmTests
    {
        [Fact]
        public void SplineWithTheTrueEndCurvaturesReproducesACubic()
        {
            float[] x = { 0f, 1f, 2f, 4f, 5f };
            float[] y = new float[x.Length];
            for (int i = 0; i < x.Length; i++)
                y[i] = x[i] * x[i] * x[i];
            Spline spline = new Spline(x, y, x.Length, Spline.BoundaryCondition.GivenSecondOrder, 0, 30);

            int inserted = 3;
            int count = inserted * (x.Length - 1) + 2;
            float[] xs = new float[count];
            float[] ys = new float[count];
            spline.AutoInterp(count, ref xs, ref ys);

            Assert.Equal(0f, xs[0]);
            Assert.Equal(5f, xs[count - 1]);
            // three evenly spaced points inside each interval: 2.5, 3, 3.5 between 2 and 4
            Assert.Equal(new[] { 2.5f, 3f, 3.5f }, new[] { xs[7], xs[8], xs[9] });
            for (int i = 0; i < count; i++)
                Assert.Equal(xs[i] * xs[i] * xs[i], ys[i], 3);
        }

        [Fact]
        public void NaturalSplineKeepsAStraightLineStraight()
        {
            float[] x = { 1f, 2f, 3f };
            float[] y = { 3f, 5f, 7f };
            float[] xs = new float[4];
            float[] ys = new float[4];
            new Spline(x, y, 3, Spline.BoundaryCondition.GivenSecondOrder, 0, 0).AutoInterp(4, ref xs, ref ys);

            Assert.Equal(new[] { 1f, 1.5f, 2.5f, 3f }, xs);
            Assert.Equal(new[] { 3f, 4f, 6f, 7f }, ys);
        }

        [Fact]
        public void HullMoveAverageFollowsARampWithoutLag()
        {
            float[] ramp = new float[20];
            for (int i = 0; i < ramp.Length; i++)
                ramp[i] = i;
            HullMoveAverage average = new HullMoveAverage(4, ramp, ramp.Length);
            average.CalHMA();

            // away from the copied tail, the Hull average of a straight line is the line itself
            for (int i = 0; i < 14; i++)
                Assert.Equal(i, average.FAHMA[i], 4);
            Assert.Equal(19f, average.FAHMA[19]);
        }

        [Fact]
        public void ExpAmplifyScalesTheLastPointsDeviationByTheGain()
        {
            float[] data = { 1f, 2f, 3f, 4f };
            myAlgorithm.ExpAmplify(ref data, 4, 0, 3, 4);
            // mean 2.5; the last deviation 1.5 grows four times
            Assert.Equal(2.5f + 1.5f * 4, data[3], 4);
            Assert.True(data[0] < 1f);

            // over points 1 and 2 the mean is 2.5: point 2's deviation 0.5 grows four times
            float[] part = { 1f, 2f, 3f, 4f };
            myAlgorithm.ExpAmplify(ref part, 4, 1, 2, 4);
            Assert.Equal(2.5f + 0.5f * 4, part[2], 4);
            Assert.Equal(4f, part[3], 4);

            float[] unchanged = { 1f, 2f, 3f };
            myAlgorithm.ExpAmplify(ref unchanged, 3, 0, 2, 1);
            Assert.Equal(new[] { 1f, 2f, 3f }, unchanged);
        }

        [Fact]
        public void ReverseTurnsTheFirstLengthValuesAround()
        {
            Assert.Equal(new[] { 3f, 2f, 1f }, myAlgorithm.Reverse(new[] { 1f, 2f, 3f, 9f }, 3));
        }
    }
}
