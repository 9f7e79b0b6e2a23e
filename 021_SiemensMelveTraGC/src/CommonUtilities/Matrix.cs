/*
 * A rectangular array of doubles, fixed in size at construction, with inversion and
 * multiplication. Both operations build a new Matrix and leave their operands unchanged. Inverse
 * works on a copy augmented with the identity, so the source values survive even a failed
 * inversion.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Dense matrix of doubles with the operations the least square fit needs.
    /// </summary>
    public class Matrix
    {
        private readonly double[,] _values;

        public Matrix(int rows, int columns)
        {
            // All entries start at 0. The size can't change later, since the array is readonly and
            // never replaced.
            _values = new double[rows, columns];
        }

        public int Rows
        {
            get { return _values.GetLength(0); }
        }

        public int Columns
        {
            get { return _values.GetLength(1); }
        }

        public double this[int row, int column]
        {
            get { return _values[row, column]; }
            set { _values[row, column] = value; }
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting on a square matrix. Throws for a
        /// singular matrix.
        /// </summary>
        public Matrix Inverse()
        {
            // Only Rows sets the size, so the matrix must be square. Example: [[0, 1], [1, 0]]
            // needs a row swap in the first column, because its diagonal entry there is 0, and it
            // comes out as its own inverse.
            int n = Rows;
            var work = new double[n, 2 * n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    work[i, j] = _values[i, j];
                }
                work[i, n + i] = 1.0;
            }

            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < n; row++)
                {
                    // Taking the largest absolute entry as the pivot avoids dividing by a zero
                    // entry when another row has a nonzero one, and keeps rounding errors small.
                    if (Math.Abs(work[row, col]) > Math.Abs(work[pivot, col]))
                    {
                        pivot = row;
                    }
                }
                // Only an exactly zero pivot counts as singular; a tiny nonzero pivot is still
                // divided by.
                if (work[pivot, col] == 0.0)
                {
                    throw new InvalidOperationException("Matrix: the matrix is singular");
                }
                if (pivot != col)
                {
                    for (int j = 0; j < 2 * n; j++)
                    {
                        double swap = work[col, j];
                        work[col, j] = work[pivot, j];
                        work[pivot, j] = swap;
                    }
                }

                // After scaling, the pivot is 1. Subtracting multiples of the pivot row then
                // clears the column in every other row, above the pivot as well as below it.
                double factor = work[col, col];
                for (int j = 0; j < 2 * n; j++)
                {
                    work[col, j] /= factor;
                }

                for (int row = 0; row < n; row++)
                {
                    if (row != col && work[row, col] != 0.0)
                    {
                        double scale = work[row, col];
                        for (int j = 0; j < 2 * n; j++)
                        {
                            work[row, j] -= scale * work[col, j];
                        }
                    }
                }
            }

            // Once every column is processed, the left half of the working array is the identity
            // and the right half holds the inverse.
            var inverse = new Matrix(n, n);
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    inverse[i, j] = work[i, n + j];
                }
            }
            return inverse;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            // The result is a.Rows by b.Columns, and each entry sums a.Columns products, so
            // a.Columns is expected to equal b.Rows. Example: the row [1, 2] times the column [3,
            // 4] gives [11].
            var product = new Matrix(a.Rows, b.Columns);
            for (int i = 0; i < a.Rows; i++)
            {
                for (int j = 0; j < b.Columns; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < a.Columns; k++)
                    {
                        sum += a[i, k] * b[k, j];
                    }
                    product[i, j] = sum;
                }
            }
            return product;
        }
    }
}
