/*
 * Collects parameter vectors paired with a result value, in insertion order, and returns them as
 * fresh arrays.
 */
using System.Linq;
using System.Collections.Generic;

namespace Weldetec.Mathlib
{
    public class ParametricResultset<T> : IParametricResultset<T> 
    {
        List<T> _data;
        List<double[]> _parameters;

        public ParametricResultset()
        {
            _data = new List<T>();
            _parameters = new List<double[]>();
        }

        /// <summary>
        /// Stores the array reference p, not a copy.
        /// </summary>
        public void AddData(double[] p, T data)
        {
            _data.Add(data);
            _parameters.Add(p);
        }

        public int Length => _data.Count;
        public double[][] Parameters => _parameters.ToArray();
        public T[] Data => _data.ToArray(); 
    }
}
