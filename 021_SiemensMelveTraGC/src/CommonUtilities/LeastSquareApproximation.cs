/*
 * Fits a polynomial of the degree given by Order to DataPairs and reports its coefficients, its
 * fitted values and an R² measure. CalculateApproximation is the only entry point. It checks the
 * inputs, then solves exactly by matrix inversion when the point count leaves no freedom, and
 * otherwise runs the orthogonal-polynomial recurrence in calculate(). ForceThroughZero either adds
 * the equation c0 = 0 or pads the data with origin points and zeroes the constant afterwards. Set
 * DataPairs and Order before calling, then read Coefficients, ApproximatedValues and
 * GoodnessOfFit.
 */
namespace Siemens.MelveTra.GC.CommonUtilities
{
    using System;
    using System.Collections.Generic;

    public class LeastSquareApproximation
    {
        /// <summary>
        /// Polynomial coefficients in ascending powers, where entry j multiplies x^j. The list is
        /// null until a calculation gets as far as storing it, and a later call that fails before
        /// assigning leaves the previous list in place.
        /// </summary>
        private List<double> coefficients = null;

        /// <summary>
        /// One fitted value per entry of DataPairs, in the same order; calculateGoodness compares
        /// them pairwise with y.
        /// </summary>
        private List<double> approximatedValues;

        /// <summary>
        /// Coefficient of determination of the last fit. It is reset to 0 at the start of each
        /// CalculateApproximation, so it stays 0 when that call fails.
        /// </summary>
        private double goodnessOfFit;
        
        public LeastSquareApproximation()
        {
            // With Order at Invalid and DataPairs null, CalculateApproximation refuses to run
            // until both are set.
            this.Order = LeastSquareApproximationOrder.Invalid;
            this.ForceThroughZero = false;
            this.goodnessOfFit = 0;
        }

        public List<double> Coefficients
        {
            get
            {
                return this.coefficients;
            }
        }

        public List<double> ApproximatedValues
        {
            get 
            { 
                return this.approximatedValues; 
            }
        }

        public LeastSquareApproximationOrder Order { get; set; }

        public double GoodnessOfFit
        {
            get 
            { 
                return this.goodnessOfFit; 
            }
        }

        public List<LeastSquareApproximationDataPair> DataPairs { get; set; }

        /// <summary>
        /// When true, the fit is constrained or pulled toward y = 0 at x = 0, and one fewer point
        /// is required.
        /// </summary>
        public bool ForceThroughZero { get; set; }

        public void CalculateApproximation()
        {
            CS3Trace _trace = new CS3Trace(this);
            _trace.Info(msg => "Begin");
            this.goodnessOfFit = 0;
            // Every failure below, including the checks that throw, is caught and only logged.
            // Callers therefore learn of a failure from Coefficients and GoodnessOfFit, not from
            // an exception.
            try
            {
                // Stays empty unless the padded ForceThroughZero path fills it with the caller's
                // pairs.
                List<LeastSquareApproximationDataPair> originalDataPairs = new List<LeastSquareApproximationDataPair>();
                if (this.DataPairs != null && this.DataPairs.Count > 0 && this.Order != LeastSquareApproximationOrder.Invalid)
                {
                    // A degree-n polynomial has n + 1 coefficients, so it needs n + 1 points, or n
                    // points when the origin supplies the extra equation. Example: Order 2 with 2
                    // points passes only with ForceThroughZero, and with 1 point it always throws.
                    if (this.DataPairs.Count < (int)this.Order || (this.DataPairs.Count == (int)this.Order && !this.ForceThroughZero))
                    {
                        throw new Exception("LeastSquareApproximation: Not enough data point for the expected order");
                    }

                    // Example: Order 1 with points (1,2) and (2,3) gives rows [1,1] and [1,2] and
                    // right side [2,3]; the inverse times B yields coefficients [1,1], i.e. y = 1
                    // + x. Two points sharing an x make two rows equal, and matrixA then has no
                    // inverse.
                    if (this.DataPairs.Count == (int)this.Order + 1 && !this.ForceThroughZero)
                    {
                        // In this case we have n data point for a n-1th order polinomial thus we could try to solve the problem directly
                        Matrix matrixA = new Matrix((int)this.Order + 1, this.DataPairs.Count);
                        Matrix matrixB = new Matrix(this.DataPairs.Count, 1);

                        for (int i = 0; i < this.DataPairs.Count; i++)
                        {
                            for (int j = 0; j < (int)this.Order + 1; j++)
                            {
                                // Row i holds the powers x_i^0 through x_i^n, so matrixA times the
                                // coefficient vector gives the polynomial at each x.
                                matrixA[i, j] = Math.Pow(this.DataPairs[i].x, (double)j);
                            }

                            matrixB[i, 0] = this.DataPairs[i].y;
                        }

                        Matrix matrixX = matrixA.Inverse() * matrixB;

                        this.coefficients = new List<double>();
                        for(int i = 0; i < (int)this.Order + 1; i++)
                        {
                            this.coefficients.Add(matrixX[i, 0]);
                        }

                        // After an exact solve the fitted values equal the y values up to
                        // rounding.
                        this.CalculateApproximatedValues();
                    }
                    else if (this.DataPairs.Count == (int)this.Order && this.ForceThroughZero)
                    {
                        // There is one row more than there are points. The last row holds the
                        // origin equation, which makes the system square again.
                        Matrix matrixA = new Matrix((int)this.Order + 1, this.DataPairs.Count + 1);
                        Matrix matrixB = new Matrix(this.DataPairs.Count + 1, 1);

                        for (int i = 0; i < this.DataPairs.Count; i++)
                        {
                            for (int j = 0; j < (int)this.Order + 1; j++)
                            {
                                matrixA[i, j] = Math.Pow(this.DataPairs[i].x, (double)j);
                            }

                            matrixB[i, 0] = this.DataPairs[i].y;
                        }

                        // The extra row [1, 0, ..., 0] with right side 0 states c0 = 0. Example:
                        // Order 1 with the single point (2,4) gives rows [1,2] and [1,0] and right
                        // side [4,0], so c0 = 0 and c1 = 2.
                        matrixA[this.DataPairs.Count, 0] = 1;
                        for (int i = 1; i < (int)this.Order + 1; i++)
                        {
                            matrixA[this.DataPairs.Count, i] = 0;
                        }

                        matrixB[this.DataPairs.Count, 0] = 0;

                        Matrix matrixX = matrixA.Inverse() * matrixB;

                        this.coefficients = new List<double>();
                        for (int i = 0; i < (int)this.Order + 1; i++)
                        {
                            this.coefficients.Add(matrixX[i, 0]);
                        }

                        this.CalculateApproximatedValues();
                    }
                    else
                    {
                        // Reached when there are more points than coefficients, or exactly n + 1
                        // points with ForceThroughZero. The system is then overdetermined and is
                        // solved in the least-squares sense.
                        if (this.ForceThroughZero)
                        {
                            foreach (LeastSquareApproximationDataPair data in this.DataPairs)
                            {
                                originalDataPairs.Add(data);
                            }

                            // The original pairs are copied into a new list before padding, so the
                            // caller's list never receives the added origin points.
                            this.DataPairs = new List<LeastSquareApproximationDataPair>(originalDataPairs);

                            // Add zero data points to pull the approximation through the origin
                            for (int i = 0; i < 100; i++)
                            {
                                // Each origin pair enters the sums in calculate() like a measured
                                // point at x = 0. This draws the fitted constant toward 0 but does
                                // not set it to 0, which is why it is zeroed afterwards.
                                this.DataPairs.Add(new LeastSquareApproximationDataPair(0.0, 0.0));
                            }
                        }

                        // Fills both coefficients and approximatedValues; in the padded path the
                        // values also cover the 100 added points.
                        this.calculate();

                        if (this.ForceThroughZero)
                        {
                            // The constant is zeroed after the fit; ApproximatedValues are
                            // recomputed below from the returned coefficients.
                            this.Coefficients[0] = 0.0;

                            // A working copy was extended; the property is then pointed at a
                            // fresh copy of the original points, not at the caller's list.
                            this.DataPairs = originalDataPairs;

                            // Recomputing here also brings ApproximatedValues back to one value
                            // per original pair. calculateGoodness relies on that when it walks
                            // DataPairs by index.
                            this.CalculateApproximatedValues();
                        }
                    }

                    // Runs after all three branches, always on the original, unpadded pairs.
                    this.calculateGoodness();
                }
                else
                {
                    throw new Exception("LeastSquareApproximation: Calculation failed due to missing data or wrong configuration");
                }
            }
            catch (Exception ex)
            {
                _trace.LogException(ex);
            }

            _trace.Info(msg => "End");
        }

        /// <summary>
        /// The polynomial of the coefficients at each x of DataPairs.
        /// </summary>
        private void CalculateApproximatedValues()
        {
            this.approximatedValues = new List<double>();
            for (int i = 0; i < this.DataPairs.Count; i++)
            {
                double value = 0.0;
                // Example: coefficients [1, 2] at x = 3 give 1·3^0 + 2·3^1 = 7. A trailing zero
                // coefficient adds nothing.
                for (int j = 0; j < this.coefficients.Count; j++)
                {
                    value += this.coefficients[j] * Math.Pow(this.DataPairs[i].x, (double)j);
                }

                this.approximatedValues.Add(value);
            }
        }

        /// <summary>
        /// Computes R² = (SST − SSE) / SST, where SSE sums the squared residuals and SST sums the
        /// squared deviations from the mean y; a value of 1 means the fit matches every point.
        /// Example: y = 1, 2, 3 fitted as 1, 2, 4 gives SSE = 1, mean 2 and SST = 2, so R² = 0.5.
        /// </summary>
        private void calculateGoodness()
        {
            // A single point has SST = 0, so the ratio is replaced by an exact-match test: 1 when
            // the fitted value equals y, else 0.
            if (this.DataPairs.Count == 1)
            {
                if (this.DataPairs[0].y == this.ApproximatedValues[0])
	            {
                    this.goodnessOfFit = 1;
                    return;
	            }

                this.goodnessOfFit = 0;

                return;
            }

            double error = 0.0;
            double totalError = 0.0;
            double averageY = 0.0;
            
            for(int i = 0; i < this.DataPairs.Count; i ++)
	        {
                error += (this.DataPairs[i].y - this.ApproximatedValues[i]) * (this.DataPairs[i].y - this.ApproximatedValues[i]);
                averageY += this.DataPairs[i].y;
	        }

            averageY = averageY / this.DataPairs.Count;

            for (int i = 0; i < this.DataPairs.Count; i++)
            {
                totalError += (this.DataPairs[i].y - averageY) * (this.DataPairs[i].y - averageY);
            }

            // If every y is equal, SST is 0 and the double division gives NaN (when SSE is also 0)
            // or negative infinity, without throwing.
            this.goodnessOfFit = (totalError - error) / totalError;
        }

        /// <summary>
        /// Least-squares fit through polynomials that are orthonormal over the data points, built
        /// one degree at a time by a three-term recurrence. Arrays are indexed from 1, and index 0
        /// is unused until A is shifted at the end. SD holds the current orthonormal polynomial at
        /// each point and XX the previous one, Y the running fitted values, B and Xi the
        /// power-basis coefficients of the current and previous orthonormal polynomials, and OLDB
        /// the running power-basis coefficients of the fit.
        /// </summary>
        private void calculate()
        {
            int DF = 0;
            double ThSq = 0.0;  // Theoretical Std. Dev.
            double Sigma = 0.0; // Actual Std. Dev.
            int ndata = this.DataPairs.Count;
            int nord = (int)this.Order;

            double[] Y = new double[ndata + 1 + 1];
            double[] Xi = new double[nord + 1 + 1];
            double[] B = new double[nord + 1 + 1];
            double[] A = new double[nord + 1 + 1];
            double[] XX = new double[ndata + 1 + 1];
            double[] OLDA = new double[nord + 1 + 1];
            double[] SD = new double[ndata + 1 + 1];
            double[] OLDB = new double[nord + 1 + 1];
            int k, m, DFPrev;
            double alpha0, alpha, gamma, beta, beta0, onco, norm, normPrev, GammaPrev, SigmaPrev, sqrtN;
            bool ready = false;

            m = nord + 1;
            GammaPrev = (double)1E+007;
            k = 1;
            while (k <= m)
            {
                Xi[k] = (double)0;
                B[k] = (double)0;
                OLDB[k] = (double)0;
                k++;
            }
            k = 1;
            while (k <= ndata)
            {
                Y[k] = (double)0;
                XX[k] = (double)0;
                k++;
            }

            // The degree-0 orthonormal polynomial is the constant 1/√N, whose squares sum to 1
            // over the N points; norm keeps its scale factor √N.
            onco = Math.Sqrt((double)ndata);
            sqrtN = onco;
            k = 1;
            while (k <= ndata)
            {
                SD[k] = (double)1 / sqrtN;
                k++;
            }
            norm = onco;

            // alpha0 = Σ x·p0² is the mean x, which is the recurrence shift for the next degree;
            // beta0 = Σ y·p0 is the projection of y onto p0.
            alpha0 = (double)0;
            k = 1;
            while (k <= ndata)
            {
                alpha0 += this.DataPairs[k - 1].x * SD[k] * SD[k];
                k++;
            }
            
            beta0 = (double)0;
            k = 1;
            while (k <= ndata)
            {
                beta0 += this.DataPairs[k - 1].y * SD[k];
                k++;
            }

            // B[1] is p0's only power-basis coefficient, so OLDB[1] = beta0/√N is the mean y, and
            // Y starts as that mean at every point. Example: y = 2, 4 gives beta0 = 6/√2 and
            // OLDB[1] = 3.
            B[1] = (double)1 / norm;
            OLDB[1] = B[1] * beta0;
            k = 1;
            while (k <= ndata)
            {
                Y[k] = Y[k] + SD[k] * beta0;
                k++;
            }

            // Each pass raises the degree by one; the loop ends once m reaches nord + 1 or ready
            // is set.
            m = 1; /* m is the counter for the order */
            do
            {
                k = 1;
                // Keeps the coefficients from the previous pass in OLDA.
                while (k <= DF)
                {
                    OLDA[k] = A[k];
                    k++;
                }
                DFPrev = DF;
                SigmaPrev = GammaPrev;
                normPrev = norm;
                alpha = alpha0;
                norm = (double)0;
                k = 1;
                while (k <= ndata)
                {
                    gamma = SD[k];
                    // Three-term recurrence: the next polynomial is (x − alpha)·current −
                    // normPrev·previous, then scaled to unit length by norm. On the first pass XX
                    // is all 0, so only the first term counts.
                    SD[k] = (this.DataPairs[k - 1].x - alpha) * SD[k] - normPrev * XX[k];
                    XX[k] = gamma;
                    norm += SD[k] * SD[k];
                    k++;
                }
                norm = Math.Sqrt(norm);
                k = 1;
                while (k <= ndata)
                {
                    SD[k] = SD[k] / norm;
                    k++;
                }
                // alpha0 and beta0 are recomputed for the new polynomial. They give the next shift
                // and the projection of y onto the new polynomial, which is its weight in the fit.
                alpha0 = (double)0;
                k = 1;
                while (k <= ndata)
                {
                    alpha0 += this.DataPairs[k - 1].x * SD[k] * SD[k];
                    k++;
                }
                beta0 = (double)0;
                k = 1;
                while (k <= ndata)
                {
                    beta0 += SD[k] * this.DataPairs[k - 1].y;
                    k++;
                }
                m++;
                // "CALCB" OF FORTRAN
                k = 0;
                // Converts the new orthonormal polynomial to power-basis coefficients from B
                // (current) and Xi (previous), using the same recurrence. DF runs from m down to 1
                // so that B[DF − 1] still holds the old value when it is read.
                do
                {
                    DF = m - k;
                    beta = B[DF];
                    onco = (double)0;
                    if (DF > 1) onco = B[DF - 1];
                    onco = onco - alpha * B[DF] - normPrev * Xi[DF];
                    B[DF] = onco / norm;
                    Xi[DF] = beta;
                    k++;
                }
                while (k != m);
                // Adding the new polynomial's share beta0 updates the fitted values here and,
                // through B, the power-basis coefficients in OLDB below.
                k = 1;
                while (k <= ndata)
                {
                    Y[k] = Y[k] + SD[k] * beta0;
                    k++;
                }
                k = 1;
                while (k <= nord + 1)
                {
                    OLDB[k] = OLDB[k] + B[k] * beta0;
                    A[k] = OLDB[k];
                    k++;
                }
                Sigma = (double)0;
                k = 1;
                while (k <= ndata)
                {
                    Sigma += (Y[k] - this.DataPairs[k - 1].y) * (Y[k] - this.DataPairs[k - 1].y);
                    k++;
                }
                Sigma = Math.Sqrt(Sigma / (ndata - DF - 1));
                DF = m;
                if (ThSq != 0)
                {
                    if (Math.Abs(GammaPrev - Sigma) / Sigma < ThSq)
                    {
                        ready = true;
                    }

                    if (ThSq * Sigma > ThSq * GammaPrev)
                    {
                        ready = true;
                    }
                    
                    GammaPrev = Sigma;
                }
            }
            while (m != nord + 1 && !ready);

            if (ready)
            {
                DF = DFPrev;
                Sigma = SigmaPrev;
                k = 1;
                while (k <= DF)
                {
                    A[k] = OLDA[k];
                    k++;
                }
            }
            // A is moved down one slot so that A[j] multiplies x^j, and the slot after the last
            // coefficient is cleared.
            k = 1;
            while (k <= DF)
            {
                A[k - 1] = A[k];
                k++;
            }
            A[DF] = (double)0;
            DF--;

            this.coefficients = new List<double>();
            // Takes m + 1 entries. When the loop runs to the end, m is nord + 1 and DF equals m,
            // so the list ends with the cleared 0 after the nord + 1 real coefficients.
            for (int i = 0; i < m + 1; i++)
            {
                this.coefficients.Add(A[i]);
            }

            this.approximatedValues = new List<double>();
            // Reading Y from index 1 gives one fitted value per pair, in DataPairs order.
            for (int i = 1; i <= ndata; i++)
            {
                this.approximatedValues.Add(Y[i]);
            }
        }
    }

    /// <summary>
    /// Holder for one sample: x is the argument and y the measured value to fit.
    /// </summary>
    public class LeastSquareApproximationDataPair
    {
        public double x { get; set; }
        public double y { get; set; }

        public LeastSquareApproximationDataPair(double xValue, double yValue)
        {
            this.x = xValue;
            this.y = yValue;
        }
    }
}
