/*
 * Tests LeastSquareApproximation's polynomial fit. Each case sets Order, DataPairs and sometimes
 * ForceThroughZero, calls CalculateApproximation, then reads Coefficients (constant first),
 * ApproximatedValues and GoodnessOfFit. The cases cover an exact quadratic, a fit forced through
 * the origin, the caller's list left untouched, too few points for the order, and the coefficient
 * of determination of an inexact line.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class LeastSquareApproximationTests
    {
        /// <summary>
        /// Takes x and y values in turn, so Points(-1, 2, 1, 6) gives the pairs (-1, 2) and (1, 6).
        /// The array must hold an even count of values, or xy[i + 1] runs past its end.
        /// </summary>
        private static List<LeastSquareApproximationDataPair> Points(params double[] xy)
        {
            var list = new List<LeastSquareApproximationDataPair>();
            for (int i = 0; i < xy.Length; i += 2)
            {
                list.Add(new LeastSquareApproximationDataPair(xy[i], xy[i + 1]));
            }
            return list;
        }

        [Fact]
        public void ThreePointsSolveTheQuadraticExactly()
        {
            // y = 1 + 2x + 3x²
            var fit = new LeastSquareApproximation
            {
                Order = LeastSquareApproximationOrder.Quadratic,
                DataPairs = Points(-1, 2, 1, 6, 2, 17)
            };

            fit.CalculateApproximation();

            // Three points fix a quadratic, so the fit goes through each of them. For example, at
            // x = 2 the curve gives 1 + 4 + 12 = 17.
            Assert.Equal(3, fit.Coefficients.Count);
            Assert.Equal(1.0, fit.Coefficients[0], 9);
            Assert.Equal(2.0, fit.Coefficients[1], 9);
            Assert.Equal(3.0, fit.Coefficients[2], 9);
            Assert.Equal(new[] { 2.0, 6.0, 17.0 }, fit.ApproximatedValues.Select(v => System.Math.Round(v, 9)));
            Assert.Equal(1.0, fit.GoodnessOfFit, 9);
        }

        [Fact]
        public void ForcedThroughZeroTheConstantIsZero()
        {
            // y = 2x + x² through two points, the origin as third condition
            var fit = new LeastSquareApproximation
            {
                Order = LeastSquareApproximationOrder.Quadratic,
                ForceThroughZero = true,
                DataPairs = Points(1, 3, 2, 8)
            };

            fit.CalculateApproximation();

            // With the constant held at 0, both points are met exactly: x = 1 gives 2 + 1 = 3, and
            // x = 2 gives 4 + 4 = 8.
            Assert.Equal(0.0, fit.Coefficients[0], 9);
            Assert.Equal(2.0, fit.Coefficients[1], 9);
            Assert.Equal(1.0, fit.Coefficients[2], 9);
        }

        [Fact]
        public void ForcedThroughZeroFitLeavesTheCallersPointsAlone()
        {
            // y = 2x through four points, fitted by a line forced through the origin
            var points = Points(1, 2, 2, 4, 3, 6, 4, 8);
            var fit = new LeastSquareApproximation
            {
                Order = LeastSquareApproximationOrder.Linear,
                ForceThroughZero = true,
                DataPairs = points
            };

            fit.CalculateApproximation();

            // The list still has four entries after the fit, so forcing the line through zero did
            // not add the origin to the caller's points.
            Assert.Equal(4, points.Count);
            Assert.Equal(new[] { 2.0, 4.0, 6.0, 8.0 }, fit.ApproximatedValues.Select(v => System.Math.Round(v, 9)));
        }

        [Fact]
        public void TooFewPointsLeaveNoCoefficients()
        {
            var fit = new LeastSquareApproximation
            {
                Order = LeastSquareApproximationOrder.Cubic,
                DataPairs = Points(0, 1, 1, 3)
            };

            fit.CalculateApproximation();

            // A cubic has four coefficients and only two points are given. The fit then leaves
            // Coefficients null and GoodnessOfFit at 0 instead of throwing.
            Assert.Null(fit.Coefficients);
            Assert.Equal(0.0, fit.GoodnessOfFit);
        }

        [Fact]
        public void GoodnessOfFitIsTheCoefficientOfDetermination()
        {
            // Line y = 1.1 + 1.1x through four points: SSres 2.7, SStot 8.75
            var fit = new LeastSquareApproximation
            {
                Order = LeastSquareApproximationOrder.Linear,
                DataPairs = Points(0, 1, 1, 3, 2, 2, 3, 5)
            };

            fit.CalculateApproximation();

            // Traced: the means are x 1.5 and y 2.75, giving slope 5.5 / 5 = 1.1 and intercept
            // 2.75 - 1.65 = 1.1. The residuals -0.1, 0.8, -1.3 and 0.6 square to 2.7, so the
            // result is about 0.691.
            Assert.Equal(1 - 2.7 / 8.75, fit.GoodnessOfFit, 9);
        }
    }
}
