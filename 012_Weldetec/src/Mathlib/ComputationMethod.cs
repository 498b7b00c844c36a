using Weldetec.MathInterface;

namespace Weldetec.Mathlib
{
    #region Special Execution Method

    /// <summary>
    /// Specifies a method of exceuting an expression.
    /// </summary>
    public enum ComputationMethod
    {
        /// <summary>
        /// No execution method
        /// </summary>
        None = 0,
        /// <summary>
        /// Direct computation of the result from input
        /// </summary>
        DirectComputation = 1,
        /// <summary>
        /// Execution by ODEIntegrator of a state equation.
        /// </summary>
        Integrate = 2

    }
    #endregion

}
