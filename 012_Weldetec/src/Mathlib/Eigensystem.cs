/*
 * Computes the eigenvalues and eigenvectors of a real symmetric matrix by cyclic Jacobi rotations.
 * Each sweep zeroes the upper-triangle elements above a threshold by plane rotations. Rotations
 * update the diagonal estimates and accumulate into v, whose columns become the eigenvectors.
 * Results are yielded in diagonal order, unsorted, once the off-diagonal sum is exactly zero. The
 * upper triangle of the input matrix is overwritten, and more than 50 sweeps throws.
 */
using System;
using System.Collections.Generic;

namespace Weldetec.Mathlib
{
    using Weldetec.Framework;
    // From Num. Rec. in C: The art of scientific programming

    public class Eigensystem
    {
        /// <summary>
        /// Pairs one eigenvalue with its eigenvector.
        /// </summary>
        public class Eigenresult
        {
            public double Eigenvalue { get; set; }
            public double[] Eigenvector { get; set; }
        }

        /// <summary>
        /// As an iterator, nothing runs, including the shape and symmetry checks, until the result
        /// is first enumerated.
        /// </summary>
        public static IEnumerable<Eigenresult> ComputeEigenValues(double[,] a)
        {
            double g, h, sum, tau;

            int nrot = 0;
            int n = a.GetLength(0);

            if(a.GetLength(1) != n)
            {
                ErrorHandler.Error("Input matrix is not a square matrix ",true);
            }

            // Symmetry is tested by exact equality of mirrored elements.
            for (int i = 0; i < n; i++)
            for(int j = i+1; j < n; j++)
            {
                    if(a[i,j] != a[j,i])
                    {
                        ErrorHandler.Error("Input matrix is not symmetric",true);
                    }
            }

            // d holds the current diagonal estimates. b holds the diagonal at the start of a
            // sweep. z collects the sweep's changes, which are folded into b at the end of the
            // sweep.
            double[] b = new double[n];
            double[] z = new double[n];
            double[] d = new double[n];
            double[,] v = new double[n, n];

            // v starts as the identity and collects every rotation.
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                    v[i, j] = 0.0;

                v[i, i] = 1.0;
            }

            for (int i = 0; i < n; i++)
            {
                b[i] = d[i] = a[i, i];
                z[i] = 0.0;
            }

            for (int iter = 0; iter < 50; iter++)
            { 
                sum = 0.0;
                // Sums the absolute upper-triangle elements; only an exact zero ends the
                // iteration.
                for (int i = 0; i < n - 1; i++)
                    for (int j = i + 1; j < n; j++)
                    {
                        sum += Math.Abs(a[i, j]);
                    }
                if (sum == 0.0)
                {
                    for (int ip = 0; ip < n; ip++)
                    {
                        var eigenvector = new double[n];
                        var eigenresult = new Eigenresult();
                        eigenresult.Eigenvalue = d[ip];
                        for (int jx = 0; jx < n; jx++)
                            eigenvector[jx] = v[jx, ip];
                        eigenresult.Eigenvector = eigenvector;
                        yield return eigenresult;
                    }
                    yield break;
                }

                double threshold;
               // During the first four sweeps only large elements rotate. For example, n = 3 and
               // sum = 0.9 give a threshold of 0.02; later sweeps rotate every nonzero element.
               if (iter < 4)
               {
                   threshold = 0.20 * sum / (n * n);
               }
               else
               {
                   threshold = 0.0;
               }

               for (int i = 0; i < n - 1; i++)
                {
                    for (int j = i + 1; j < n; j++)
                    {
                        g = 100.0 * Math.Abs(a[i, j]);

                        // After the fifth sweep, an element too small to change either diagonal
                        // entry in floating point is set to zero without a rotation.
                        if (iter > 4 && Math.Abs(d[i]) + g == Math.Abs(d[i]) &&
                            Math.Abs(d[j]) + g == Math.Abs(d[j]))
                            a[i, j] = 0.0;
                        else if (Math.Abs(a[i, j]) > threshold)
                        {
                            h = d[j] - d[i];

                            double t;

                            // When h dwarfs the element, t is taken as a/h directly instead of via
                            // theta.
                            if (Math.Abs(h) + g == Math.Abs(h))
                                t = (a[i, j]) / h;
                            else
                            {
                                var theta = 0.5 * h / (a[i, j]);
                                // Picks the smaller root of the rotation equation so that the
                                // rotation angle stays at most 45 degrees.
                                t = 1.0 / (Math.Abs(theta) + Math.Sqrt(1.0 + theta * theta));

                                if (theta < 0.0)
                                    t = -t;
                            }

                            // c and s are the cosine and sine of the rotation; tau = s/(1+c) lets
                            // each update be written as a small correction.
                            var c = 1.0 / Math.Sqrt(1 + t * t);
                            var s = t * c;
                            tau = s / (1.0 + c);
                            h = t * a[i, j];
                            z[i] -= h;
                            z[j] += h;
                            d[i] -= h;
                            d[j] += h;
                            a[i, j] = 0.0;

                            // Rotates the pair of elements (i1, j1) and (k, l). It reuses g and h
                            // as scratch and reads the s and tau of this rotation.
                            Rotation rotate = ((aMat, i1, j1, k, l) =>
                            {
                                g = aMat[i1, j1];
                                h = aMat[k, l];
                                aMat[i1, j1] = g - s * (h + g * tau);
                                aMat[k, l] = h + s * (g - h * tau);
                            });

                            // The three loops cover column indices below i, between i and j, and
                            // above j, so only the upper triangle is read and written.
                            for (int jx = 0; jx <= i - 1; jx++)
                            {
                                rotate(a, jx, i, jx, j);
                            }

                            for (int jx = i + 1; jx <= j - 1; jx++)
                            {
                                rotate(a, i, jx, jx, j);
                            }

                            for (int jx = j + 1; jx < n; jx++)
                            {
                               rotate(a, i, jx, j, jx);
                            }

                            // Applies the same rotation to the columns of v.
                            for (int jx = 0; jx < n; jx++)
                            {
                                rotate(v, jx, i, jx, j);
                            }

                            nrot += 1;
                        }
                    }
                }

                // Folds the sweep's accumulated changes into b and refreshes d from it, limiting
                // rounding drift.
                for (int jx = 0; jx < n; jx++)
                {
                    b[jx] += z[jx];
                    d[jx] = b[jx];
                    z[jx] = 0.0;
                }
            }

            throw new WeldetecException("Too many iterations in Eigensystem.ComputeEigenValues");
        }
    }
}
