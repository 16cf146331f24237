/*
 * Computes a Hull moving average of a float series. A forward-looking weighted average over t/2
 * points is doubled, and the weighted average over t points is subtracted from it. The result is
 * then averaged again over √t points. The constructor copies the input, CalHMA runs the passes
 * through the shared _FAY buffer, and FAHMA exposes the result.
 */
using System;
using System.Linq;

namespace ZALLALIA
{
    public class HullMoveAverage
    {
        private int _I32Tdata;
        private float[] _FAY;
        private int _I32YLengh;
        private float[] _FAHMA;

        public float[] FAHMA 
        {
            get 
            {
                return _FAHMA;
            }
        }

        /// <summary>
        /// Copies the first ylength values of y, so y must hold at least that many; FAHMA stays all
        /// zeros until CalHMA runs.
        /// </summary>
        public HullMoveAverage(int t, float[] y, int ylength)
        { 
            _I32Tdata = t;
            _I32YLengh = ylength;
            _FAY = new float[_I32YLengh];
            for (int i = 0; i < _I32YLengh; i++)
            {
                _FAY[i] = y[i];
            }
            _FAHMA = new float[_I32YLengh];
        }

        public void CalHMA()
        {
            float[] WMA_t_2 = new float[_I32YLengh];
            float[] WMA_t = new float[_I32YLengh];
            float[] Difference = new float[_I32YLengh];
            float[] HMA = new float[_I32YLengh];

            // Integer division and truncation set the windows: for t = 10 they are 5 and 10 here
            // and (int)√10 = 3 in the final pass.
            CalWMA_t(_I32Tdata / 2, ref WMA_t_2);
            CalWMAMulTwo(ref WMA_t_2);
            CalWMA_t(_I32Tdata, ref WMA_t);
            SubWMA(ref Difference, WMA_t_2, WMA_t);
            // CalWMA_t reads only _FAY, so the difference is written there before the final pass.
            // This replaces the copied input, so calling CalHMA again smooths the difference, not
            // the original series.
            for (int i = 0; i < _I32YLengh; i++)
            {
                _FAY[i] = Difference[i];
            }

            CalWMA_t((int)Math.Sqrt((double)_I32Tdata), ref HMA);
            for (int i = 0; i < _I32YLengh; i++)
            {
                _FAHMA[i] = HMA[i];
            }
        }

        private void CalWMA_t(int t, ref float[] WMA)
        { 
            // Weights run from t down to 1 over positions i to i+t−1, so each result leans on
            // position i and the points after it; for t = 4 the weights 4, 3, 2, 1 sum to 10.
            float sum_of_weighting = (float)((t) * (t + 1) / 2);
            float sum = 0;

            // Only indices with t points available ahead of them are averaged here; the remaining
            // tail is filled by the loop below.
            for (int i = 0; i < _I32YLengh - t; i++)
            {
                sum = 0;
                for (int j = 0; j < t; j++)
                {
                    float fValue = 0;
                    if ((i + j) >= _FAY.Length)
                    {
                        fValue = 0;
                    }
                    else
                    {
                        fValue = _FAY[i + j];
                    }
                    sum = sum + (t - j) * (fValue);
                }
                WMA[i] = sum / sum_of_weighting;
            }

            // The last t positions keep the input value. For length 10 and t = 4, indices 6 to 9
            // are copied. When t ≥ length, every value is copied.
            for (int i = Math.Max(0, _I32YLengh - t); i < _I32YLengh; i++)
            {
                WMA[i] = _FAY[i];
            }
        }

        private void CalWMAMulTwo(ref float[] WMA)
        {
            for (int i = 0; i < _I32YLengh; i++)
            {
                WMA[i] = ((float)WMA[i]) * (float)(2);
            }
            
        }

        private void SubWMA(ref float[] WMA_dst, float[] WMA_1, float[] WMA_2)
        { 
            for (int i = 0; i < _I32YLengh; i++)
            {
                WMA_dst[i] = WMA_1[i] - WMA_2[i];
            }
        }
    }
}
