namespace ZALLALIA
{
    /// <summary>
    /// 三次样条插值 through the points (x[i], y[i]), with the second derivatives at the two ends
    /// given (d0 and dn; 0 and 0 make the natural spline).
    /// </summary>
    public class Spline
    {
        public enum BoundaryCondition
        {
            GivenSecondOrder
        }

        private readonly float[] _x;
        private readonly float[] _y;
        private readonly int _n;
        // second derivative at each node
        private readonly double[] _m;

        public Spline(float[] x, float[] y, int n, BoundaryCondition bc, double d0, double dn)
        {
            _x = x;
            _y = y;
            _n = n;
            _m = new double[n];
            if (n < 2)
                return;
            _m[0] = d0;
            _m[n - 1] = dn;
            // Thomas algorithm on the interior equations
            // h[i-1] M[i-1] + 2 (h[i-1] + h[i]) M[i] + h[i] M[i+1] = 6 (slope[i] - slope[i-1])
            double[] c = new double[n];
            double[] d = new double[n];
            for (int i = 1; i < n - 1; i++)
            {
                double h0 = x[i] - x[i - 1];
                double h1 = x[i + 1] - x[i];
                double rhs = 6 * ((y[i + 1] - y[i]) / h1 - (y[i] - y[i - 1]) / h0);
                double diagonal = 2 * (h0 + h1);
                if (i == 1)
                    rhs -= h0 * _m[0];
                else
                {
                    diagonal -= h0 * c[i - 1];
                    rhs -= h0 * d[i - 1];
                }
                if (i == n - 2)
                    rhs -= h1 * _m[n - 1];
                c[i] = h1 / diagonal;
                d[i] = rhs / diagonal;
            }
            for (int i = n - 2; i >= 1; i--)
            {
                _m[i] = i == n - 2 ? d[i] : d[i] - c[i] * _m[i + 1];
            }
        }

        /// <summary>
        /// The spline's value at t, on the interval [x[k], x[k+1]].
        /// </summary>
        private double Value(int k, double t)
        {
            double h = _x[k + 1] - _x[k];
            double a = _x[k + 1] - t;
            double b = t - _x[k];
            return _m[k] * a * a * a / (6 * h) + _m[k + 1] * b * b * b / (6 * h)
                + (_y[k] - _m[k] * h * h / 6) * a / h + (_y[k + 1] - _m[k + 1] * h * h / 6) * b / h;
        }

        /// <summary>
        /// Fills count points: the first and the last node, and between each pair of neighbouring
        /// nodes (count - 2) / (n - 1) evenly spaced points with the spline's values there.
        /// </summary>
        public void AutoInterp(int count, ref float[] xs, ref float[] ys)
        {
            xs[0] = _x[0];
            ys[0] = _y[0];
            xs[count - 1] = _x[_n - 1];
            ys[count - 1] = _y[_n - 1];
            if (_n < 2)
                return;
            int perInterval = (count - 2) / (_n - 1);
            int index = 1;
            for (int k = 0; k < _n - 1; k++)
            {
                for (int j = 1; j <= perInterval; j++)
                {
                    double t = _x[k] + (_x[k + 1] - _x[k]) * j / (perInterval + 1);
                    xs[index] = (float)t;
                    ys[index] = (float)Value(k, t);
                    index++;
                }
            }
        }
    }
}
