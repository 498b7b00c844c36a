using Weldetec.Mathlib;
using Weldetec.MathInterface;
using Weldetec.Integrator;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Status returned from a Completion convergence delegate.
    /// </summary>
    public enum SolutionStatus
    {
        /// <summary>
        /// Solving progressing normally.
        /// </summary>
        Progressing = 0,
        /// <summary>
        /// Solving completed, terminate and return solution.
        /// </summary>
        Completed = 1,
        /// <summary>
        /// Terminate hopelessly. No solution.
        /// </summary>
        Aborted = 2
    }

    /// <summary>
    /// Interface for objects that solve systems of equations, usually represented
    /// as a VectorMap.
    /// </summary>
    public interface IEquationSetSolver
    {
        #region Properties
        /// <summary>
        /// Sets the absolute functional tolerances with respect to which to test
        /// whether the solution is correct.
        /// </summary>
        double ToleranceF { get; set; }
        /// <summary>
        /// Sets the absolute argumental convergence tolerances with respect
        /// to which to test whether the solution is correct.
        /// </summary>
        double ToleranceX { get; set; }
        /// <summary>
        /// Sets the relative functional tolerances with respect to which to test
        /// whether the solution is correct. 
        /// </summary>
        double[] FTolerances { get; set; }
        /// <summary>
        /// Sets the relative argumental convergence with respect to which to
        /// test whether the solution is correct. 
        /// </summary>
        double[] XTolerances { get; set; }
        /// <summary>
        /// Convergence criterion property.
        /// </summary>
        SolutionConvergenceCriterion ConvergenceCriterion { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Finds a solution of the equation set represented as a VectorMap. This overload does not
        /// require a method to calculate the Jacobian of the system of equations. Instead, the equation
        /// utilizes the relaxation method to approximate the Jacobian.
        /// </summary>
        /// <param name="f">Function specification that maps a vector to a vector with the same number of variables.</param>
        /// <param name="x0">Starting values for the unknowns.</param>
        /// <param name="steps">The minimum step size for assuming a situation where the unknowns have become nearly constant functions. Important for using relaxation method for approximating the Jacobian.</param>
        /// <param name="root">Output containing the solution </param>
        /// <returns>True if solution found, false otherwise.</returns>
        bool FindRoot( VectorMap f, double[] x0, double[] steps, ref double[] root );

        /// <summary>
        /// Finds a solution of the equation set represented as a VectorMap, using the Jacobian.
        /// </summary>
        /// <param name="f">Function specification that maps a vector to a vector with the same number of variables.</param>
        /// <param name="jacobi">Function specification for a function that computes the jacobian matrix for a vector argument,
        /// and replaces the values in the </param>
        /// <param name="x0">Starting values for the unknowns.</param>
        /// <param name="root">Output containing the solution </param>
        /// <returns>True if solution found, false otherwise.</returns>
        bool FindRoot( VectorMap f, VectorMatrixMap jacobi, double[] x0, ref double[] root );

        #endregion
    }


}
