using System;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// Delegate wrapper for methods containing user-specified code 
    /// to process the solution values of an ODE, at value x.
    /// </summary>
    public delegate void ProcessResult( double x, double[] y );

    /// <summary>
    /// Delegate specification of a method to check for whether a solution
    /// convergence process should be terminated.
    /// </summary>
    public delegate SolutionStatus SolutionConvergenceCriterion( double[] x, double[] fvalues );

    /// <summary>
    /// Delegate specification of a method to be called in each iteration of an
    /// equation set solver.
    /// </summary>
    public delegate void EquationSolverCallback( IEquationSetSolver solver, int iterationNumber, double[] root, double[] fval, double fError, double xError );

    /// <summary>
    /// Delegate specification of a method that is given the state of an
    /// integration at value x.
    /// </summary>
    public delegate bool InterceptIntegration( double x, double[] y );

    /// <summary>
    /// Delegate specification of a rotation applied to matrix elements.
    /// </summary>
    internal delegate void Rotation( double[,] a, int ii, int jj, int kk, int ll );
}
