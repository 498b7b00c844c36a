/*
 * Dense real vector over a plain array, with arithmetic that returns new vectors and reports
 * dimension mismatches by returning null or NaN rather than by throwing.
 */
using System;
namespace GALDALOR.Commons.Mathematics
{
  public class Vector
  {
    private double[] v;
    
    /// <summary>
    /// Leaves the array null: Dimension reports 0, and the indexer throws until CopyFrom allocates.
    /// </summary>
    public Vector() { } 
  	public Vector(int n)
		{
			Init(n);
		}
    public Vector(double[] values)
		{
			int n = values.Length;
			Init(n);
			for (int i = 0; i < n; i++)
			{
				v[i] = values[i];
			}
		}

    private void Init(int m)
    {
      v = new double[m];
    }
    
    public double this[int i]
    {
      get { return v[i]; }
      set { v[i] = value; }
    }
    
    public int Dimension
    {
      get
      {
        if (v==null)
          return 0;
        return v.Length;
      }
    }

    /// <summary>
    /// Reallocates to the source's size, so the dimension may change.
    /// </summary>
    public void CopyFrom(Vector vector)
    {
      Init(vector.Dimension); 
      for (int i = 0; i < vector.Dimension; i++)
      {
        this[i] = vector[i];
      }
    }    
    
    /// <summary>
    /// Returns the backing array itself, not a copy.
    /// </summary>
    public double[] ToArray()
		{
			return v;
		}
    
	  public double Length
		{
			get { return Math.Sqrt(LengthSquared); }
		}

		public double LengthSquared
		{
			get { return DotProduct(this, this); }
		}

		/// <summary>
		/// Mismatched dimensions give null instead of an exception, unlike the Matrix operators.
		/// </summary>
		public static Vector operator +(Vector v1, Vector v2)
		{
			if (v1.Dimension != v2.Dimension)
				return null;

			var v = new Vector(v1.Dimension);
			for (int i = 0; i < v1.Dimension; i++)
			{
				v[i] = v1[i] + v2[i];
			}
			return v;
		}

		public static Vector operator -(Vector v1, Vector v2)
		{
			if (v1.Dimension != v2.Dimension)
				return null;

			var v = new Vector(v1.Dimension);
			for (int i = 0; i < v1.Dimension; i++)
			{
				v[i] = v1[i] - v2[i];
			}
			return v;
		}

		public static Vector operator *(Vector vector, double d)
		{
			var v = new Vector(vector.Dimension);
			for (int i = 0; i < vector.Dimension; i++)
			{
				v[i] = vector[i] * d;
			}
			return v;
		}

		public static Vector operator *(double d, Vector vector)
		{
			return vector * d;
		}

		/// <summary>
		/// Returns NaN for mismatched dimensions; Length and LengthSquared build on this.
		/// </summary>
		public static double DotProduct(Vector v1, Vector v2)
		{
			if (v1.Dimension != v2.Dimension)
				return double.NaN;

			double d = 0;
			for (int i = 0; i < v1.Dimension; i++)
				d += v1[i] * v2[i];
			
			return d;
		}

		/// <summary>
		/// Entry (i,j) is v1[i] times v2[j], so lengths 2 and 3 give a 2x3 matrix.
		/// </summary>
		public static Matrix OuterProduct(Vector v1, Vector v2)
		{
			double[,] values = new double[v1.Dimension, v2.Dimension];
			for (int i = 0; i < v1.Dimension; i++)
			{
				for (int j = 0; j < v2.Dimension; j++)
				{
					values[i, j] = v1[i] * v2[j];
				}
			}
			return new Matrix(values);
		}
  }
}
