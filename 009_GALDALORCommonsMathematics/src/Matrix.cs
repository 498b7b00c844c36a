/*
 * Dense real matrix backed by a two-dimensional array. It offers arithmetic operators that
 * allocate new results, shape checks that throw InvalidOperationException, tolerance-based
 * equality, text formatting and inversion. Invert works on a private copy and runs Gauss-Jordan
 * elimination through the private Pivot, SwapRow and MultiplyRow helpers, mirroring every row
 * operation on an identity matrix, which ends up as the inverse. TryInvert turns Invert's failures
 * into a false result.
 */
using System;
using System.Globalization;
using System.Text;

namespace GALDALOR.Commons.Mathematics
{
	public class Matrix: IFormattable, IEquatable<Matrix>
	{
		private readonly double[,] v;
	    
		/// <summary>
		/// Copies every entry, so later changes to the caller's array do not reach this matrix.
		/// </summary>
		public Matrix(double[,] values)
		{
			int m = values.GetLength(0);
			int n = values.GetLength(1);
			v = new double[m,n];

			for (int i = 0; i < m; i++)
			{
				for (int j = 0; j < n; j++)
				{
					v[i,j] = values[i,j];
				}
			}
		}

	    /// <summary>
	    /// Entries start at zero; Identity relies on this and only sets the diagonal.
	    /// </summary>
	    public Matrix(int m, int n)
	    {
	       v = new double[m, n];
	    }

	    public int Columns
		{
			get
			{
				return v.GetUpperBound(1) + 1;
			}
		}

		public int Rows
		{
			get
			{
				return v.GetUpperBound(0) + 1;
			}
		}
	    
		public double this[int m, int n]
		{
			get { return v[m, n]; }
			set { v[m, n] = value; }
		}

	    
		public static Matrix Identity(int n)
		{
			var m = new Matrix(n, n);
			for (int i = 0; i < n; i++)
			{
				m[i, i] = 1.0;
			}
			return m;
		}
		public static Matrix operator +(Matrix matrixA, Matrix matrixB)
		{
			if (matrixA.Columns != matrixB.Columns || matrixA.Rows != matrixB.Rows)
				throw new InvalidOperationException("The matrices are incompatible.");

			var matrixC = new Matrix(matrixA.Rows, matrixA.Columns);
			for (int i = 0; i < matrixA.Rows; i++)
			{
				for (int j = 0; j < matrixA.Columns; j++)
				{
					matrixC[i, j] = matrixA[i, j] + matrixB[i, j];
				}
			}
	      
			return matrixC;
		}

	    /// <summary>
	    /// Multiplies by the reciprocal, so dividing by zero gives infinite entries, and NaN where
	    /// an entry is zero, instead of an exception.
	    /// </summary>
	    public static Matrix operator /(Matrix m, double d)
	    {
	        return m*(1.0/d);
	    }
		
		/// <summary>
		/// Row-by-column product: a 2x3 times a 3x4 gives a 2x4 whose entry (i,j) sums three
		/// products.
		/// </summary>
		public static Matrix operator *(Matrix matrixA, Matrix matrixB)
		{
	        if (matrixA.Columns != matrixB.Rows)
	        {
	            throw new InvalidOperationException("The matrices are incompatible.");
	        }
	        var matrixC = new Matrix(matrixA.Rows, matrixB.Columns);

	        for (int i = 0; i < matrixA.Rows; i++)
			{
				for (int j = 0; j < matrixB.Columns; j++)
				{
					double sum=0.0;
					for (int k = 0; k < matrixA.Columns; k++)
					{
						sum += matrixA[i, k]*matrixB[k, j];
					}
					matrixC[i, j] = sum;
				}
			}
			return matrixC;
		}
      
		public static Vector operator *(Matrix matrix, Vector x)
		{
			if (matrix.Columns != x.Dimension)
				throw new InvalidOperationException("Matrix and vector are incompatible.");

			var v = new Vector(matrix.Rows);
			for (int i = 0; i < matrix.Rows; i++)
			{
				double sum = 0;
				for (int k = 0; k < x.Dimension; k++)
				{
					sum += matrix[i, k]*x[k];
				}
				v[i] = sum;
			}
			return v;
		}
	    
	    /// <summary>
	    /// Treats x as a row vector: entry i is the sum over k of x[k] times matrix[k,i], so a
	    /// length-3 vector times a 3x2 matrix gives a length-2 vector.
	    /// </summary>
	    public static Vector operator *(Vector x, Matrix matrix)
		{
			if (matrix.Rows != x.Dimension)
				throw new InvalidOperationException("Matrix and vector are incompatible.");

			var v = new Vector(matrix.Columns);
			for (int i = 0; i < matrix.Columns; i++)
			{
				double sum = 0;
				for (int k = 0; k < x.Dimension; k++)
				{
					sum += matrix[k, i] * x[k];
				}
				v[i] = sum;
			}
			return v;
		}
	    
		public static Matrix operator *(Matrix matrixA, double d)
		{
			var matrixC = new Matrix(matrixA.Rows, matrixA.Columns);
	      
			for (int i = 0; i < matrixA.Rows; i++)
			{
				for (int j = 0; j < matrixA.Columns; j++)
				{
					matrixC[i, j] = matrixA[i, j] * d;
				}
			}
	      
			return matrixC;
		}

	    public static Matrix operator *(double d, Matrix matrix)
	    {
	        return matrix*d;
	    }

		public static Matrix operator -(Matrix matrixA, Matrix matrixB)
		{
			if (matrixA.Columns != matrixB.Columns || matrixA.Rows != matrixB.Rows)
				throw new InvalidOperationException("Incompatible matrices.");

			var matrixC = new Matrix(matrixA.Rows, matrixA.Columns);

			for (int i = 0; i < matrixA.Rows; i++)
			{
				for (int j = 0; j < matrixA.Columns; j++)
				{
					matrixC[i, j] = matrixA[i, j] - matrixB[i, j];
				}
			}
			return matrixC;
		}
	    public Matrix Clone()
	    {
	        return CreateClone();
	    }

	    /// <summary>
	    /// Virtual so that a derived matrix type can make Clone return its own type; the base copy
	    /// is a fresh matrix filled by CopyValues.
	    /// </summary>
	    protected virtual Matrix CreateClone()
	    {
	        var m = new Matrix(Rows, Columns);
	        m.CopyValues(this);
	        return m;
	    }	    
	    
		public void CopyValues(Matrix m)
		{
			if (Rows != m.Rows || Columns != m.Columns)
		        throw new InvalidOperationException("The source matrix has incompatible dimensions.");
			for (int i = 0; i < m.Rows; i++)
			{
				for (int j = 0; j < m.Columns; j++)
				{
					this[i, j] = m[i, j];
				}
			}
		}

		/// <summary>
		/// True only when the shapes match and every entry is within epsilon in absolute
		/// difference; with epsilon 0.01, entries 1.000 and 1.005 match but 1.000 and 1.02 do not.
		/// </summary>
		public bool Equals(Matrix matrix, double epsilon)
		{
			if (Rows != matrix.Rows || Columns != matrix.Columns)
				return false;
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					if (Math.Abs(this[i, j] - matrix[i, j]) > epsilon)
						return false;
				}
			}
			return true;
		}
	    
		public override bool Equals(object obj)
		{
			if (!(obj is Matrix))
				return false;
			return Equals((Matrix)obj);
		}

		public bool Equals(Matrix other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;

		    // double.Epsilon is the smallest positive double, so finite entries must be equal or,
		    // near zero, at most that one smallest step apart; 0.0 and -0.0 also match.
		    return Equals(other, double.Epsilon);
		}
	    
		public override int GetHashCode()
		{
			if (v == null)
				return 0;
	        
			// Equals tolerates tiny differences and NaN entries, so only the shape is hashed.
			unchecked
			{
				return (Rows * 397) ^ Columns;
			}
		}
	    
	    /// <summary>
	    /// Copies matrix into this one with its top-left corner at (row, column). Indices are used
	    /// as given, so a block that overhangs throws IndexOutOfRangeException when it reaches the
	    /// edge, after the earlier cells are already written.
	    /// </summary>
	    public void InsertSubMatrix(Matrix matrix, int row, int column)
	    {
	        for (int i = 0; i < matrix.Rows; i++)
	        {
	            for (int k = 0; k < matrix.Columns; k++)
	            {
	                this[row + i, column + k] = matrix[i,k];
	            }
	        }
	    }
	    
		/// <summary>
		/// Catches the InvalidOperationException that Invert throws for non-square or singular
		/// matrices and reports it as false with a null result.
		/// </summary>
		public bool TryInvert(out Matrix result)
		{
		    try
		    {
		        result = Invert();
		        return true;
		    }
		    catch (System.InvalidOperationException)
		    {
		        result = null;
		        return false;
		    }
		}
	    
		/// <summary>
		/// Leaves this matrix unchanged: elimination runs on a copy, and inverse starts as the
		/// identity so that applying the same row operations to it yields the inverse.
		/// </summary>
		public Matrix Invert()
		{
			// create working copy
	        if (Rows != Columns)
	        {
	            throw new InvalidOperationException("Not square matrices cannot be inverted.");
	        }
	        var matrix = new Matrix(Rows, Columns);

	        var inverse = new Matrix(Rows, Columns);
			for (int i = 0; i < Rows; i++)
			{
				for (int k = 0; k < Columns; k++)
				{
					matrix[i, k] = this[i, k];
					inverse[i, k] = (i == k) ? 1 : 0;
				}
			}
      
			if (!Invert(matrix, ref inverse))
			{
				throw new InvalidOperationException("The matrix cannot be inverted.");
			}
			return inverse;
		}
    
		/// <summary>
		/// Entries are compared exactly, so a diagonal value of 0.9999999 makes this false.
		/// </summary>
		public bool IsIdentity()
		{
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					if (i == j)
					{
						if (!this[i, j].Equals(1.0))
							return false;
					}
					if (i != j)
					{
						if (!this[i, j].Equals(0.0))
							return false;
					}
				}
			}
			return true;
		}

		public bool IsZero()
		{
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					if (!this[i, j].Equals(0.0))
						return false;
				}
			}
			return true;
		}

		public bool IsInvertible()
		{
			throw new NotImplementedException();
		}
	    
		/// <summary>
		/// Returns the backing array itself, so writes through it change this matrix.
		/// </summary>
		public double[,] ToArray()
		{
			return v;
		}
	    
		/// <summary>
		/// Pads every entry to the widest formatted entry plus two; entries that print as 1 and
		/// -12.5 give a column width of 7.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			int columnWidth = 0;
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					int width = this[i, j].ToString(format, formatProvider).Length;
					if (width > columnWidth)
						columnWidth = width;
				}
			}
			columnWidth += 2;
			return ToString(columnWidth, format, formatProvider);
		}

		public override string ToString()
		{
			return ToString(null, CultureInfo.CurrentCulture);
		}

		public string ToString(IFormatProvider formatProvider)
		{
			return ToString(null, formatProvider);
		}

		public string ToString(int columnWidth)
		{
			return ToString(columnWidth, null, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Each row is one line of right-aligned entries, and no line break follows the last row.
		/// </summary>
		public string ToString(int columnWidth, string format, IFormatProvider formatProvider)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					sb.Append(this[i, j].ToString(format, formatProvider).PadLeft(columnWidth));
				}
				if (i != Rows - 1)
					sb.AppendLine();
			}
			return sb.ToString();
		}

		public Matrix Transpose()
		{
			var m = new Matrix(Columns, Rows);
			for (int i=0;i<Rows;i++)
			{
				for (int j=0;j<Columns;j++)
				{
					m[j, i] = this[i, j];
				}
			}
			return m;
		}
    
		/// <summary>
		/// Gauss-Jordan elimination: for each column k, the pivot row is moved to k, row k is
		/// scaled so its diagonal is 1, and column k is cleared from every other row, with each
		/// step also applied to inverse. For [[0,1],[2,0]], the rows swap, row 0 is halved, and
		/// inverse becomes [[0,0.5],[1,0]].
		/// </summary>
		private static bool Invert(Matrix matrix, ref Matrix inverse)
		{
			int m = matrix.Rows;
			for (int k = 0; k < m; k++)
			{
				// Pivot has already swapped rows in matrix. It returns 0 when no swap happened,
				// which cannot be confused with a real swap target, because a target is always
				// greater than k and so never 0.
				int p = matrix.Pivot(k);
				if (p == -1)
				{
					return false;
				}
				if (p != 0)
				{
					inverse.SwapRow(p, k);
				}
				double d = matrix[k, k];
				matrix.MultiplyRow(k, 1.0 / d);
				inverse.MultiplyRow(k, 1.0 / d);
				// Clearing above as well as below the diagonal leaves matrix as the identity after
				// the last column.
				for (int i = 0; i < m; i++)
				{
					if (i != k)
					{
						double mult = matrix[i, k];
						for (int j = 0; j < m; j++)
						{
							matrix[i, j] = matrix[i, j] - mult * matrix[k, j];
							inverse[i, j] = inverse[i, j] - mult * inverse[k, j];
						}
					}
				}
			}
			return true;
		}
    
		private void MultiplyRow(int k, double mult)
		{
			for (int j = 0; j < Columns; j++)
			{
				this[k, j] = this[k, j] * mult;
			}
		}
    
		/// <summary>
		/// Finds the row at or below presentRow with the largest absolute value in that column,
		/// swaps it into presentRow, and returns its index. It returns 0 when no swap was needed,
		/// or -1 when every candidate is zero and the matrix is singular.
		/// </summary>
		private int Pivot(int presentRow)
		{
			double maxValue = double.MinValue;
			int maxIndex = presentRow;   
	      
			for (int i = presentRow; i < Rows; i++)
			{
				double value = Math.Abs(this[i, presentRow]);
				if (value > maxValue && !value.Equals(0.0))
				{
					maxValue = value;
					maxIndex = i;
				}
			}
			if (this[maxIndex, presentRow].Equals(0.0))
				return -1;
	      
			if (maxIndex != presentRow)
			{
				SwapRow(presentRow, maxIndex);
				return maxIndex;
			}
			return 0;
		}

		private void SwapRow(int presentRow, int k)
		{
			for (int i = 0; i < Columns; i++)
			{
				double tmp = this[k, i];
				this[k, i] = this[presentRow, i];
				this[presentRow, i] = tmp;
			}
		}
	}
}
