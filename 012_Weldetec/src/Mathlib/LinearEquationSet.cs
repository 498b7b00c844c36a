/*
 * Solves square linear systems through an LU decomposition with scaled partial pivoting. The
 * constructor copies the matrix into Rows and factors it in place. Solve and the inverse both
 * reuse those factors through the forward and back substitution. The inverse is built column by
 * column from unit vectors and cached. Assigning A with a same-size matrix refactors it and drops
 * the cache.
 */
using System;

namespace Weldetec.Mathlib
{
    using Weldetec.Framework;

    public class LinearEquationSet
    {
        /// <summary>
        /// Stands in for an exactly zero pivot so the factorization can continue.
        /// </summary>
        private const double TINY = 1.0e-20;

        private int _n;
        private double[,] _a;
        private double[,] _inverseA;
        /// <summary>
        /// Per-row scale, 1/(largest absolute entry), so that pivots are compared relative to their
        /// row size.
        /// </summary>
        private double[] _vv;
        /// <summary>
        /// Flips sign with each row swap.
        /// </summary>
        private double _d;

        /// <summary>
        /// After factoring, each row holds L below the diagonal (its unit diagonal implied) and U
        /// on and above it, in pivoted row order.
        /// </summary>
        public double[][] Rows;
        /// <summary>
        /// Entry j is the row exchanged with row j at step j, not a full permutation. For example,
        /// {1, 1, 2} means only rows 0 and 1 were swapped.
        /// </summary>
        public int[] RowPermutations;

        /// <summary>
        /// Factors a copy in Rows, so the caller's array is not altered, though _a still refers to
        /// it.
        /// </summary>
        public LinearEquationSet(double[,] a)
        {
            int n = a.GetLength(0);

            if (n != a.GetLength(1))
            {
                ErrorHandler.Error("Input must be a square matrix", true);
            }

            _n = n;
            _a = a;
            _vv = new double[n];
            _d = 1.0;

            Rows = new double[n][];
            RowPermutations = new int[n];

            for (int i = 0; i < n; i++)
            {
                RowPermutations[i] = i;
                Rows[i] = new double[n];

                for (int j = 0; j < n; j++)
                {
                    Rows[i][j] = a[i, j];
                }
            }

            _LUDecompose();
        }

        public int N
        {
            get { return _n; }
        }

        public double[,] A
        {
            get { return _a; }
            // A null or wrong-size value is ignored and the old factors stay in place.
            set
            {
                if (value != null && value.GetLength(0) == _n && value.GetLength(1) == _n)
                {
                    _a = value;
                    _Reinitialize(value);
                    _inverseA = null;
                }
            }
        }

        /// <summary>
        /// Copies b into the caller-allocated x and solves in place; b itself is not changed.
        /// </summary>
        public void Solve(double[] b, ref double[] x)
        {
            if (b.Length != _n)
            {
                ErrorHandler.Error("RHS of equation has wrong dimension",true);
            }

            for (int i = 0; i < _n; i++)
            {
                x[i] = b[i];
            }

            _LUBackSubstitution(ref x);
        }

        public double[,] InverseMatrix
        {
            get
            {
                // The inverse is computed once and cached. Setting A clears the cache.
                if (_inverseA == null)
                {
                    _inverseA = new double[_n, _n];
                   _Invert(); 
                }
                
                return _inverseA;
            }
        }

        /// <summary>
        /// Resets the permutation record before refactoring into the existing row arrays.
        /// </summary>
        private void _Reinitialize(double[,] a)
        {
            // Called after A is reinitialized
            // but size is unchanged
            _d = 1.0;

            for (int i = 0; i < _n; i++)
            {
                RowPermutations[i] = i;

                for (int j = 0; j < _n; j++)
                {
                    Rows[i][j] = a[i, j];
                }
            }

            _LUDecompose();
        }

        private void _Invert()
        {
            // Column j of the inverse is the solution of A x = e_j.
            var bx = new double[_n];

            for (int j = 0; j < _n; j++)
            {
                for (int i = 0; i < _n; i++)
                    bx[i] = 0;

                bx[j] = 1;
                _LUBackSubstitution(ref bx);

                for (int i = 0; i < _n; i++)
                    _inverseA[i, j] = bx[i];
            }
        }

        private void _LUDecompose()
        {
            int i, j, k;
            int iMax = 0;
            double sum, dum, big;

            for (i = 0; i < _n; i++)
            {
                big = 0.0;

                for (j = 0; j < _n; j++)
                {
                    double foo = Math.Abs(Rows[i][j]);

                    if (foo > big)
                        big = foo;
                }

                // An all-zero row makes the scale undefined and is reported as singular.
                if (big == 0.0)
                    ErrorHandler.Error("LinearEquationSet.LUDecompose: Singular matrix", true);

                _vv[i] = 1.0 / big;
            }

            // Processes the matrix column by column: first the U entries above the diagonal, then
            // the candidate entries on and below it. Among those it picks the pivot with the
            // largest scaled magnitude.
            for (j = 0; j < _n; j++)
            {
                for (i = 0; i < j; i++)
                {
                    sum = Rows[i][j];

                    for (k = 0; k < i; k++)
                        sum -= Rows[i][k] * Rows[k][j];

                    Rows[i][j] = sum;
                }

                big = 0.0;

                for (i = j; i < _n; i++)
                {
                    sum = Rows[i][j];

                    for (k = 0; k < j; k++)
                    {
                        sum -= Rows[i][k] * Rows[k][j];
                    }

                    Rows[i][j] = sum;

                    dum = _vv[i] * Math.Abs(sum);

                    // Uses >=, so on a tie the lower row wins.
                    if (dum >= big)
                    {
                        big = dum;
                        iMax = i;
                    }
                }

                // Swaps the row references and carries the scale of the row leaving position j
                // into its new position.
                if (j != iMax)
                {
                    double[] temp = Rows[iMax];
                    Rows[iMax] = Rows[j];
                    Rows[j] = temp;
                    _d = -_d;
                    _vv[iMax] = _vv[j];
                }

                RowPermutations[j] = iMax;

                if (Rows[j][j] == 0.0)
                {
                    Rows[j][j] = TINY;
                }

                if (j != _n)
                {
                    // Divides the entries below the pivot by it to form the L multipliers.
                    dum = 1.0 / Rows[j][j];

                    for (i = j + 1; i < _n; i++)
                    {
                        Rows[i][j] *= dum;
                    }
                }
            }
        }

        /// <summary>
        /// The forward pass replays the recorded swaps in order while solving L y = b. ii marks the
        /// first nonzero entry so leading zeros are skipped. The backward pass then solves U x = y.
        /// </summary>
        private void _LUBackSubstitution(ref double[] bx)
        {
            /* "bx" is b on input and x on output */

            int i, ii = -1, ip;
            double sum;

            for (i = 0; i < _n; i++)
            {
                // Undoes the row swap for this step as the pass moves along.
                ip = RowPermutations[i];
                sum = bx[ip];
                bx[ip] = bx[i];

                if (ii >= 0)
                {
                    for (int j = ii; j <= i - 1; j++)
                    {
                        sum -= Rows[i][j] * bx[j];
                    }
                }
                else if (sum != 0)
                    ii = i;

                bx[i] = sum;
            }

            // Works upward so every bx[j] with j > i is already final.
            for (i = _n - 1; i >= 0; i--)
            {
                sum = bx[i];

                for (int j = i + 1; j < _n; j++)
                {
                    sum -= Rows[i][j] * bx[j];
                }

                bx[i] = sum / Rows[i][i];
            }
        }
    }
}
