namespace Weldetec.Integrator
{
    /// <summary>
    /// Signature for a method that expresses the
    /// derivatives dy/dx of the dependent variables y with 
    /// respect to path variable x, at path variable x.
    /// </summary>
    /// <param name="x">Time</param>
    /// <param name="yIn">Input parameters</param>
    /// <param name="dydx">Derivatives</param>
    /// <param name="completed">Specifies for each variable if it has been completed.</param>
    /// <remarks>
    /// </remarks>
    public delegate bool Derivative(double x, double[] yIn, ref double[] dydx, ref bool[] completed);

    /// <summary>
    /// Signature for a method that calculates all the outputs,
    /// i.e. the independent variables yOut of an operation, from
    /// from which the dependent variables of the operation are 
    /// derived. Some of the outputs are derived by integration.
    /// The state of the integration is given by x and
    /// yIn. The method returns the output variables yOut.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="yIn"></param>
    /// <param name="yOut"></param>
    /// <param name="integrated"></param>
    /// <param name="completed"></param>
    /// <returns></returns>
    /// <remarks>
    /// ComputeValues is a method typically related to an ODE, such
    /// as state variable Physics. ComputeValues 
    /// calculates all the outputs of the operation (yOut), from the independent 
    /// variables of the operation (yIn) and the state parameters (x).
    /// The method should return TRUE if no problems occurred in calculating
    /// the output parameters, or FALSE if it failed (for example for
    /// mathematical reasons if the parameters cannot be calculated from
    /// the independent variables.
    /// </remarks>
    public delegate bool ComputeValues(double x, double[] yIn, ref double[] yOut, bool[] integrated, ref bool[] completed);

}
