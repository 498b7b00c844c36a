using Weldetec.Mathlib;

namespace Weldetec.Integrator
{
    /// <summary>
    /// Summary description for IODEIntegrator.
    /// </summary>
    public interface IODEIntegrator
    {
        /// <summary>
        /// Gets or sets the tolerance on the error in y_i.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The interpretation of the accuracy parameter is:
        /// <code>
        /// error &lt; accuracy * (yscale_i + fabs(dydx_i*(x - xs))) (Set Scale Vector)
        /// </code>
        /// where
        /// <list type="bullet">
        /// <item><term>error</term><description> is the ODE numerical error for y_i
        /// </description></item>
        /// <item><term>accuracy</term><description>is the desired accuracy set by the user
        /// </description></item>
        /// <item><term>yscale</term><description>is the typical y value (for step size and error estimation)
        /// </description></item>
        /// <item><term>dydx</term><description>is the slope (dy/dx)
        /// </description></item>
        /// <item><term>xs</term><description>is the starting value of the independent variable x in the interval
        /// </description></item>
        /// </list>
        /// </para>
        /// <para>
        /// If during the integration this condition is violated for any 
        /// element i then the stepsize is reduced locally. However the 
        /// stepsize is still controlled by the ODE solver and cannot be
        /// guaranteed to be the optimal for the specified accuracy parameter.
        /// </para>
        /// <para>
        /// The parameter is globally valid for all dependent variables.
        /// </para>
        /// <para>
        /// Larger values mean less accurate integration with bigger stepsizes 
        /// smaller values mean more accurate integrations with smaller stepsizes.
        /// </para>
        /// </remarks>
        double Accuracy
        {
            get;
            set;
        }

        /// <summary>
        /// Integrates.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="htry"></param>
        /// <param name="hdid"></param>
        /// <param name="hnext"></param>
        /// <param name="f"></param>
        /// <param name="V"></param>
        void Integrate(ref double x, ref double[] y, double htry, out double hdid, out double hnext, Derivative f, ComputeValues V);

        /// <summary>
        /// Gets or sets a delegate used to retrieve the accuracy parameters.
        /// </summary>
        InterceptIntegration ScaleVectorAccessor
        {
            get;
            set;
        }
    }
}
