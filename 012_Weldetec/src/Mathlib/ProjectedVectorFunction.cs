using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// A projection of a vector function along a particular coordinate direction.
    /// <para>
    /// The value of the function is a function of the SelectedCoordinateIndex-th
    /// element of the Vector array.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Used for numerical differentiation of the function in the SelectedCoordinateIndex direction.
    /// </remarks>
    public class ProjectedVectorFunction
    {
        ///<summary> Constructor</summary>
        /// <param name="vf">Vector function to project</param>
        /// <param name="coordinateIndex">Coordinate along which to project </param>
        public ProjectedVectorFunction(VectorFunction vf, int coordinateIndex)
        {
            // Only the index is set here; Vector must be assigned before Value is called.
            SelectedCoordinateIndex = coordinateIndex;
            Func = vf;
        }

        /// <summary>
        /// Coordinate along which to project
        /// </summary>
        public int SelectedCoordinateIndex { get; set; }

        /// <summary>
        /// Vector function whose projected values to return.
        /// </summary>
        public VectorFunction Func { get; set; }

        /// <summary>
        ///  Input vector, one element of which to use for function arguemnt
        /// </summary>
        public double[] Vector { get; set; }

        /// <summary>
        /// Computes value of the function with the argument placed in the
        /// <c>SelectedCoordinateIndex</c>-th element of <c>Vector</c>
        /// </summary>
        /// <param name="x">Argument passed as the <c>SelectedCoordinateIndex</c>-th element of 
        /// the passed vector.</param>
        /// <returns>The value of the function.</returns>
        public double Value(double x)
        {
            // Writes x into the shared Vector array, so the caller's array is changed and must be
            // restored afterwards, as Gradient.Df does.
            Vector[SelectedCoordinateIndex] = x;
            return Func(Vector);
        }
    }
}
