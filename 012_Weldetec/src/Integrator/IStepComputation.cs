namespace Weldetec.Integrator
{
    /// <summary>
    /// Interface between an ODE solver and a dynamic simulation 
    /// algorithm, like the Parameter Variation Operation.
    /// </summary>
    public interface IStepComputation
    {
        /// <summary>
        /// Methods to be invoked right before a computation step is begun.
        /// </summary>
        /// <param name="x">Current time</param>
        /// <param name="y">Current state variables</param>
        /// <returns></returns>
        bool PrestepComputation(double x, double[] y);

        /// <summary>
        /// Methods to be invoked right after a computation step is completed.
        /// </summary>
        /// <param name="x">Current time</param>
        /// <param name="y">Current state variables</param>
        /// <returns></returns>
        bool PoststepComputation(double x, double[] y);

        /// <summary>
        /// Evaluates the derivative of the state variables (y) at time x.
        /// </summary>
        /// <param name="x">Current time</param>
        /// <param name="yIn">Current state variables (input)</param>
        /// <param name="dydx">Current derivative of state variables with respect to x. (output)</param>
        /// <param name="completed">Completion status for each variable. If false if at least one is completed.</param>
        /// <returns></returns>
        bool DyDx(double x, double[] yIn, ref double[] dydx, ref bool[] completed);

        /// <summary>
        /// Computes the values of the indepedendent variables (yOut) of the operation.
        /// </summary>
        /// <param name="x">Current time.</param>
        /// <param name="yIn">Values of the state variables y.</param>
        /// <param name="yOut">Output parameters computed from the state variables</param>
        /// <param name="integrated">Indices of the state variables that were integrated.</param>
        /// <param name="completed">Completion status for each variable. If false if at least one is completed.</param>
        /// <returns></returns>
        bool ComputeValues(double x, double[] yIn, ref double[] yOut, bool[] integrated, ref bool[] completed);
    }
}
