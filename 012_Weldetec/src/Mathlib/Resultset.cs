using System;
using System.Collections.Generic;
using Weldetec.Mathlib;
using System.IO;
using Weldetec.Framework;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Resultset defines a simple class for containing results of a differential
    /// equation integration (ODE - ordinary-differential equation integration).  
    /// </summary>
    public class Resultset : IResultset
    {
        /// <summary>
        /// Capacity is fixed at construction; AddData beyond it reports an error.
        /// </summary>
        int _nDataPoints;               ///< Number of  data points to collect
        int _nDim;                      ///< Number of diagnostic data values per step
        double[] _x;                   ///< Store the x values on each step, nDataPoints values
        /// <summary>
        /// Stored column-major: one array per variable, indexed by step.
        /// </summary>
        List<double[]> _y;              ///< Each is a vector of values per step, nDim values
        int _currentIndex;             ///< Index of "latest" data point stored in resultset.
        List<VariableBinding> _variableBindings;    ///< Collections of variables being tracked

        public Resultset(int nDataPoints, int nDim)
        {
            _currentIndex = 0;
            _nDataPoints = nDataPoints;
            _nDim = nDim;
            _x = new double[_nDataPoints];
            // The argument sets capacity only; the loop then adds the columns.
            _y = new List<double[]>(_nDim);
            for (int j = 0; j < _nDim; j++)
            {
                _y.Add(new double[_nDataPoints]);
            }
        }

        /// <summary>
        /// Add data at an ODE integration step.
        /// </summary>
        /// <param name="x">The x coordinate at which the data is generated</param>
        /// <param name="y">The vector of solution variables</param>
        public void AddData(double x, double[] y)
        {
            // The solution vector must match the dimension exactly; ODE state and stored columns
            // share one width.
            if (y.GetLength(0) != _nDim) ErrorHandler.Error("Resultset error: Result vector has wrong dimension", true);

            // The index check guards the writes below.
            if (_currentIndex >= _x.GetLength(0)) ErrorHandler.Error("Resultset error: Out of bounds - unable to addd more data", true);

            _x[_currentIndex] = x;
            for (int i = 0; i < _nDim; i++)
            {
                _y[i][_currentIndex] = y[i];
            }
            // Advances only after a successful write, so Length counts the filled rows.
            _currentIndex++;
        }

        /// <summary>
        /// Length of the result set (number of steps for which there is data).
        /// </summary>
        public int Length { get { return _currentIndex; } }

        /// <summary>
        /// Dimension of the result set (number of attributes in solution vector for each step).
        /// </summary>
        public int Dimension { get { return _nDim; } }
        /// <summary>
        /// Access to the x values of solutions
        /// </summary>
        public double[] x { get { return _x; } }

        /// <summary>
        /// Access to the y values of solutions
        /// </summary>
        public double[][] y { get { return _y.ToArray(); } }

        /// <summary>
        /// Storage for name and index information associated with result bindings
        /// (variables being tracked)
        /// </summary>
        public List<VariableBinding> VariableBindings { get { return _variableBindings; } set { _variableBindings = value; } }

        /// <summary> Write complete resultset to a <see cref="TextWriter"/> in fixed-width columns</summary>
        public void Write(TextWriter writer)
        {
            // The delimiter is unused by the writer; columns are padded to 23 characters.
            Write(writer, "\t");
        }

        /// <summary>
        /// Write resultset to a <see cref="TextWriter"/> in fixed-width columns and only
        /// output entries on a specified indpendent variable difference interval. Useful to "compress"
        /// results. Also has optional logarithmic discretization for the governing interval interval.
        /// </summary>
        public void Write(TextWriter writer, double dy, int logColumn, bool logarithmicInterval)
        {
            // Tests capacity, not Length; with zero rows but nonzero capacity the loop just runs
            // zero times.
            if (_x.GetLength(0) == 0) return;	// indicates no result

            int nSteps = this.Length;
            int nVar = this._y.Count;
            // Reads row 0 of the governing column; with capacity but no data this reads a zero
            // default.
            double CurrentLogValue = (this._y[logColumn][0]);
            bool wroteLine = true;
            for (int i = 0; i < nSteps; i++)
            {
                // Write very first to start, and very last to end data writing and also write all data points that cross the current log interval
                if (i == 0 || i == nSteps - 1
                    || (!logarithmicInterval && this._y[logColumn][i] >= CurrentLogValue+dy) || (logarithmicInterval && Math.Log10(this._y[logColumn][i]) > CurrentLogValue+dy))
                {
                    wroteLine = true;
                }
                else
                    wroteLine = false;
                if (wroteLine)
                {
                    // The threshold advances to the written row, so with dy = 1 in log mode the
                    // rows written are about one per decade.
                    CurrentLogValue = (logarithmicInterval ? Math.Log10(this._y[logColumn][i]) : this._y[logColumn][i]);
                    writer.Write(String.Format("{0,-23:G}", this.x[i].ToString("G", System.Globalization.CultureInfo.InvariantCulture)));
                    for (int j = 0; j < nVar; j++)
                    {
                        writer.Write(String.Format("{0,-23:G}", this._y[j][i].ToString("G", System.Globalization.CultureInfo.InvariantCulture)));
                    }
                    writer.Write(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Thins rows by column 0 of y, not by x; a row is written once y[0] rises by at least
        /// dtMin over the last written value.
        /// </summary>
        public void WriteResults(TextWriter writer, double dtMin)
        {
            if (_x.GetLength(0) == 0) return;	// indicates no result

            double prevX = 0.0;
            int nSteps = this.Length;
            int nVar = this._y.Count;
            for (int i = 0; i < nSteps; i++)
            {
                // Row 0 is always written; decreasing values of y[0] are skipped until they rise
                // past the threshold again.
                if (i == 0 || this._y[0][i] >= prevX+dtMin)
                {
                    prevX = this._y[0][i];
                    writer.Write(String.Format("{0,-23:G}", this.x[i].ToString("G", System.Globalization.CultureInfo.InvariantCulture)));
                    for (int j = 0; j < nVar; j++)
                    {
                        writer.Write(String.Format("{0,-23:G}", this._y[j][i].ToString("G", System.Globalization.CultureInfo.InvariantCulture)));
                    }
                    writer.Write(Environment.NewLine);
                }
            }
        }

        /// <summary> Write complete resultset to a <see cref="TextWriter"/>
        /// in fixed-width columns.
        /// </summary>
        public void Write(TextWriter writer, string delim)
        {
            // Same layout as the other writers: x first, then each variable, each left-aligned in
            // 23 characters in invariant culture.
            if (_x.GetLength(0) == 0) return;	// indicates no result

            int nSteps = this.Length;
            int nVar = this._y.Count;
            for (int i = 0; i < nSteps; i++)
            {
                writer.Write(String.Format("{0,-23:G}", this.x[i].ToString("G", System.Globalization.CultureInfo.InvariantCulture)));
                for (int j = 0; j < nVar; j++)
                {
                    writer.Write(String.Format("{0,-23:G}", this._y[j][i].ToString("G", System.Globalization.CultureInfo.InvariantCulture)));
                }
                writer.Write(Environment.NewLine);
            }
        }
    }
}
