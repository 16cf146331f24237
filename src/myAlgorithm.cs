/*
 * Numeric helpers on arrays and points: extreme values and averages over the first datalen items,
 * reversing, tolerance comparisons and rectangle overlap. It also has an exponential amplification
 * over an index window, and two insidefill overloads that split a polyline where it crosses a
 * horizontal baseline and flatten one side onto it. The methods are static and share only the
 * tolerance constants. The array methods read the first datalen items, so datalen must not exceed
 * the array length.
 */
using System;

namespace ZALLALIA
{
    public class myAlgorithm
    {
        /// <summary>
        /// Of these tolerances, PEPS2 (1e-6) is the one the Equal overloads use; DEEPPESP (1e-4)
        /// below is used by DeepEqual.
        /// </summary>
        public static readonly double PEPS1 = 0.00000001;
        public static readonly double PEPS2 = 0.000001;
        public static readonly double NEPS1 = -0.00000001;

        private const float pi = 3.1415926535f;
        private const float sqrt2 = 1.4142135623f;

        private const float DEEPPESP = 0.0001f;

        public static float GetMaxValue(float[] pdatas, int datalen)
        {
            // A null array returns float.MaxValue, and a datalen of 0 leaves the starting
            // float.MinValue as the result.
            if (pdatas == null)
            {
                return float.MaxValue;
            }

            float max = float.MinValue;
            for (int i = 0; i < datalen; i++)
            {
                if (max < pdatas[i])
                {
                    max = pdatas[i];
                }
            }
            return max;
        }

        public static double GetMaxValue(double[] pdatas, int datalen)
        {
            if (pdatas == null)
            {
                return double.MaxValue;
            }

            double max = double.MinValue;
            for (int i = 0; i < datalen; i++)
            {
                if (max < pdatas[i])
                {
                    max = pdatas[i];
                }
            }
            return max;
        }

        /// <summary>
        /// 获取最小值
        /// </summary>
        public static float GetMinValue(float[] pdatas, int datalen)
        {
            // Mirror of GetMaxValue: null gives float.MinValue, and an empty range gives
            // float.MaxValue.
            if (pdatas == null)
            {
                return float.MinValue;
            }

            float min = float.MaxValue;
            for (int i = 0; i < datalen; i++)
            {
                if (min > pdatas[i])
                {
                    min = pdatas[i];
                }
            }
            return min;
        }

        public static double GetMinValue(double[] pdatas, int datalen)
        {
            if (pdatas == null)
            {
                return double.MinValue;
            }

            double min = double.MaxValue;
            for (int i = 0; i < datalen; i++)
            {
                if (min > pdatas[i])
                {
                    min = pdatas[i];
                }
            }
            return min;
        }

        public static float GetAbsMaxValue(float[] pdatas, int datalen)
        {
            if (pdatas == null)
            {
                return float.MaxValue;
            }

            // Starting at the most negative float means the first absolute value always replaces
            // it; for {-3, 2} the result is 3, with the sign dropped.
            float max = float.MinValue;
            for (int i = 0; i < datalen; i++)
            {
                if (max < Math.Abs(pdatas[i]))
                {
                    max = Math.Abs(pdatas[i]);
                }
            }
            return max;
        }

        public static float GetAverageValue(float[] pdatas, int datalen)
        {
            // The sum is kept in double before one final cast to float; a datalen of 0 divides 0
            // by 0 and returns NaN.
            double result = 0;

            for (int i = 0; i < datalen; i++)
            {
                result += pdatas[i];
            }
            return (float)(result / datalen);
        }

        public static float[] Reverse(float[] data, int datalen)
        {
            // Builds a new array, so data is left untouched; {1,2,3} with datalen 3 gives {3,2,1}.
            float[] _data = new float[datalen];
            for (int i = 0; i < datalen; i++)
            {
                _data[i] = data[datalen - i - 1];
            }
            return _data;
        }

        /// <summary>
        /// 直接修改的s该值,d存放结果
        /// </summary>
        public static float insidefill(System.Windows.Point[] s, int len, System.Windows.Point[] d, bool IsUp, float baseptY)
        {
            // d is filled from index 1, so d[0] is never written, and the return value L - 1 is
            // the number of points stored. d needs room for len points, plus one per baseline
            // crossing, plus that unused slot.
            int L = 1;//存放可能的临时更新后点的坐标点的下标
            int sign = 1;
            int i;
            for (i = 0; i < len; i++)
            {
                // Shifting every Y by baseptY puts the baseline at Y = 0 for the sign tests; the
                // last loop adds it back, so the caller's s ends as it began apart from float
                // rounding.
                s[i].Y -= baseptY;
            }
            i = 0;
            while (i < len)
            {
                if (s[i].Y != 0)
                {
                    sign = 1;
                    if (s[i].Y < 0)
                        sign = -1;
                    //此处i必须<len,i在内容处理中会进+1处理
                    while (i < len && ((s[i].Y < 0 && sign < 0) || (s[i].Y > 0 && sign > 0)))
                    {
                        // Copies the run of points that lie on one side of the baseline.
                        d[L++] = s[i++];
                    }
                    //可能是异常退出上述循环或者正常退出
                    if (i >= len)
                        break; //上述循环退出后最后一个点<=len
                    // The run ended either on a point exactly on the baseline, which is copied as
                    // is, or on a point across it. That point gets an intersection point first and
                    // is copied on the next pass, because i is not advanced.
                    if (s[i].Y == 0)
                    {
                        d[L++] = s[i++];
                    }
                    else
                    {
                        //存在交点
                        float fangmu = ((float)(s[i].X - s[i - 1].X) / (float)(s[i].Y - s[i - 1].Y));
                        // fangmu is dX/dY of the crossing segment, so stepping back from s[i] by
                        // its Y reaches Y = 0. From (0,2) to (4,-2), fangmu is -1 and X = 4 -
                        // (-1)(-2) = 2, giving (2,0); X is truncated to a whole number.
                        d[L].X = (int)(s[i].X - fangmu * s[i].Y);
                        d[L].Y = 0;
                        L++;
                    }
                }
                else
                {
                    d[L++] = s[i++];
                }
            }//end of while
            sign = 1;
            if (IsUp)
                sign = -1;
            // With IsUp, points above the baseline (larger Y) are pulled onto it and those below
            // are kept; without it, the reverse. This loop also shifts Y back.
            for (int j = 1; j < L; j++)
            {
                if (sign * d[j].Y < 0)
                {
                    d[j].Y = 0;
                }
                d[j].Y += baseptY;
            }
            //还原
            for (int j = 0; j < len; j++)
            {
                s[j].Y += baseptY;
            }
            return L - 1;
        }

        /// <summary>
        /// Same splitting as the Point overload, but Y is compared with baseptY directly instead of
        /// shifting s, so the source array is not modified.
        /// </summary>
        public static int insidefill(System.Drawing.PointF[] s, int len, System.Drawing.PointF[] d, bool IsUp, float baseptY)
        {
            int L = 1;//存放可能的临时更新后点的坐标点的下标
            int sign = 1;
            int i = 0;
            while (i < len)
            {
                if (s[i].Y != baseptY)
                {
                    sign = 1;
                    if (s[i].Y < baseptY)
                        sign = -1;
                    //此处i必须<len,i在内容处理中会进+1处理
                    while (i < len && ((s[i].Y < baseptY && sign < 0) || (s[i].Y > baseptY && sign > 0)))
                    {
                        d[L++] = s[i++];
                    }
                    //可能是异常退出上述循环或者正常退出
                    if (i >= len)
                        break; //上述循环退出后最后一个点<=len
                    if (s[i].Y == baseptY)
                    {
                        d[L++] = s[i++];
                    }
                    else
                    {
                        //存在交点
                        float fangmu = ((float)(s[i].X - s[i - 1].X) / (float)(s[i].Y - s[i - 1].Y));
                        // The same intersection formula, measured from baseptY rather than from
                        // zero.
                        d[L].X = (int)((float)(s[i].X - fangmu * (s[i].Y - baseptY)));
                        d[L].Y = baseptY;
                        L++;
                    }
                }
                else
                {
                    d[L++] = s[i++];
                }
            }//end of while
            sign = 1;
            if (IsUp)
                sign = -1;
            for (int j = 1; j < L; j++)
            {
                if (sign * (d[j].Y - baseptY) < 0)
                {
                    d[j].Y = baseptY;
                }
            }

            return L - 1;
        }

        public static bool DeepEqual(float d1, float d2)
        {
            // Looser than Equal: values 0.00005 apart count as equal here.
            if (Math.Abs(d1 - d2) < DEEPPESP)
                return true;
            return false;
        }
        /// <summary>
        /// 矩形相交应用
        /// </summary>
        public static bool IsRectIntersection(System.Windows.Rect rect1, System.Windows.Rect rect2)
        {

            double max1_x = Math.Max(rect1.Left, rect2.Left);
            double max1_y = Math.Max(rect1.Top, rect2.Top);
            double min2_x = Math.Min(rect1.Right, rect2.Right);
            double min2_y = Math.Min(rect1.Bottom, rect2.Bottom);
            // Edges that only touch still count as intersecting, since equal coordinates pass the
            // > tests; Rect(0,0,10,10) and Rect(10,0,5,5) intersect.
            if (max1_x > min2_x)
            {
                return false;
            }
            if (max1_y > min2_y)
            {
                return false;
            }

            return true;
        }


        public static bool Equal(double d1, double d2)
        {
            // A fixed absolute tolerance of 1e-6, whatever the size of the values.
            return Math.Abs(d1 - d2) < PEPS2;
        }

        public static bool Equal(float f1, float f2)
        {
            return Math.Abs(f1 - f2) < PEPS2;
        }

        public static int beishu(float f1, float f2)
        {
            // A truncating quotient: 7.5 / 2 gives 3, and -7.5 / 2 gives -3.
            return (int)(f1 / f2);
        }

        public static float EX(float sour, int ex)
        {
            // Multiplies by e raised to ex, so EX(2, 1) is about 5.44.
            return (float)((sour) * Math.Exp(ex));
        }

        /// <summary>
        /// Growth is measured from the mean of [firstpoint, lastpoint], the offset that is removed
        /// and then restored. Indexes up to lastpoint must be below len.
        /// </summary>
        static public void ExpAmplify(ref float[] d1, int len, int firstpoint, int lastpoint, int iExp)
        {
            // An exponent of 1 or less leaves the data unchanged, as does a window of one point or
            // fewer.
            if (iExp <= 1)
            {
                return;
            }

            if (lastpoint <= firstpoint)
            {
                return;
            }

            float aver = 0, avr = 0;
            float f;

            for (int k = firstpoint; k <= lastpoint; k++)
            {
                avr += d1[k];
            }
            // Points outside the window end with their original values apart from float rounding,
            // since the same mean is subtracted from and added back to all len points.
            aver = avr / (lastpoint - firstpoint + 1);
            for (int k = 0; k < len; k++)
            {
                d1[k] = d1[k] - aver;
            }

            // The per-step rate is ln(iExp) / n for n window points, so the factor reaches exactly
            // iExp at lastpoint: a window of 0..3 with iExp 16 gives f = ln 2 and factors 2, 4, 8,
            // 16.
            f = (float)Math.Log(iExp) / (lastpoint - firstpoint + 1);

            for (int k = firstpoint; k <= lastpoint; k++)
            {
                int temp = k - firstpoint + 1;
                float sour = (float)Math.Exp(f * temp);
                d1[k] = d1[k] * sour;
            }

            for (int k = 0; k < len; k++)
            {
                d1[k] = d1[k] + aver;
            }
        }

    }
}
