using System;

namespace GALDALOR.Commons.Mathematics
{
    /// <summary>
    /// Uniformly distributed periodic data, intended for internal inteprolation
    /// </summary>
    /// <typeparam name="T">Type of data stored in grid cells</typeparam>
    public class PeriodicDataGrid<T> : IMultiDimensionalInterpolation<T>
    {
        /// <summary>
        /// Cell size per dimension is (upper - lower) / (length - 1), and 0 for a dimension of
        /// length 1.
        /// </summary>
        private readonly int dimensions;
        private readonly Array data;
        private readonly double[] lowerBounds;
        private readonly double[] cellSizes;

        /// <summary>
        /// Create a data set of udefinite dimensions, and element data stored in each cell
        /// </summary>
        /// <param name="data">An N- dimensional array of data around which to interpolate</param>
        /// <param name="lowerBounds">Lowest bounds (coordinates) of the array. Length must equal dimensions of data array</param>
        /// <param name="upperBounds">Upperr bounds (coordinates) of the array. Length must equal dimensions of data array</param>
        public PeriodicDataGrid(Array data, double[] lowerBounds, double[] upperBounds)
        {
            dimensions = data.Rank;
            this.data = data;
            // Bounds and data are kept by reference and not copied.
            this.lowerBounds = lowerBounds;
            cellSizes = new double[dimensions];

            // The rank checks run after cellSizes is allocated but before any bound is read.
            if (lowerBounds.Length != dimensions)
            {
                throw new ArgumentException(
                    @"Wrong number of lower bound values given. Number of values must match the rank of the data array");
            }
            if (upperBounds.Length != dimensions)
            {
                throw new ArgumentException(
                    @"Wrong number of upper bound values given. Number of values must match the rank of the data array");
            }

            for (var i = 0; i < dimensions; i++)
            {
                var length = this.data.GetLength(i);
                if (length == 1)
                {
                    // A single-element dimension has no spacing, so its two bounds must coincide.
                    if (!this.lowerBounds[i].Equals(upperBounds[i]))
                    {
                        throw new ArgumentException(string.Format(@"Upper and lower bounds of dimension {0} of array must be equal because array has length 1 in this dimension", i));
                    }
                    cellSizes[i] = 0;
                }
                else
                {
                    // For bounds 0 and 10 with 5 entries the cell size is 2.5.
                    cellSizes[i] = (upperBounds[i] - lowerBounds[i])/(length - 1);
                }
            }
        }

        /// <summary>
        /// Get a multidimensionally interpolated value from the given grid data, based on supplite point coordinates
        /// </summary>
        /// <param name="functionValueSelection">A function for retrieving an individual grid data point (T)</param>
        /// <param name="point">The point at which to interpolate 
        /// (specify coordinates for each dimension)</param>
        /// <returns>Dataset at given location</returns>
        public double Interpolate(Func<T, double> functionValueSelection, params double[] point)
        {
            //Find indices of lowest corner of hypercube
            var lowIndices = new int[dimensions];
            for (var i = 0; i < dimensions; i++)
            {
                var size = cellSizes[i];
                if (size.Equals(0))
                {
                    lowIndices[i] = 0;
                }
                else
                {
                    // For lower bound 0, size 2.5 and coordinate 6.0 this gives floor(2.4) = 2.
                    lowIndices[i] = (int)Math.Floor((point[i] - lowerBounds[i]) / size);
                    // Indices are clamped to the first and last cell, so points outside the grid
                    // extrapolate linearly from the edge cell.
                    if (lowIndices[i] < 0)
                    {
                        lowIndices[i] = 0;
                    }
                    else if (lowIndices[i] >= data.GetLength(i) - 1)
                    {
                        // The low index is at most length - 2 so that index + 1 stays in range.
                        lowIndices[i] = data.GetLength(i) - 2;
                    }
                }
            }

            var v = (T)data.GetValue(lowIndices);
            var vl = functionValueSelection(v);
            var ret = vl;
            // Each dimension adds its own slope times offset from the base corner, which is a sum
            // of one-dimensional linear terms, not full multilinear interpolation.
            for (var i = 0; i < dimensions; i++)
            {
                var size = cellSizes[i];
                if (size.Equals(0))
                {
                    continue;
                }
                // The index is raised temporarily to read the neighbour in this dimension, then
                // restored before the next dimension.
                lowIndices[i] += 1;
                var vh = (T)data.GetValue(lowIndices);
                lowIndices[i] -= 1;
                var vhl = functionValueSelection(vh);
                var dd = vhl - vl;

                var coordinate = point[i];
                var lower = lowerBounds[i] + size * lowIndices[i];
                var d = coordinate - lower;

                // With vl 4, neighbour 9, size 2.5 and offset 1.0 this adds (9 - 4) / 2.5 * 1.0 =
                // 2.
                ret += dd / size * d;
            }

            return ret;
        }
    }

}
