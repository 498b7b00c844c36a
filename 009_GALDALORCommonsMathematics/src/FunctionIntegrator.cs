using System;
using Weldetec.Integrator;
using Weldetec.MathInterface;

namespace GALDALOR.Commons.Mathematics
{
    /// <summary>
    /// Class used to perform function integration
    /// </summary>
    public class FunctionIntegrator : IFunctionIntegrator
    {
        private readonly IIterativeFunctionIntegrator _integrator;

        /// <summary>
        /// Instantiate function integrator
        /// </summary>
        public FunctionIntegrator()
        {
            // Romberg integration is used; Tolerance below reads and writes this integrator
            // directly.
            _integrator = new RombergIntegrator();
        }

        /// <summary>
        /// Gets or sets the tolerance level to be used in the function integration
        /// </summary>
        public double Tolerance
        {
            get { return _integrator.Tolerance; }
            set { _integrator.Tolerance = value; }
        }


        /// <summary>
        /// Carry out function integraiton
        /// </summary>
        /// <param name="f">The function to integrate</param>
        /// <param name="a">The lower integration limit</param>
        /// <param name="b">The upper integration limit</param>
        /// <returns>The integral of f between the given limits</returns>
        public double Integrate(Func<double, double> f, double a, double b)
        {
            // Limits are passed as given, so with b < a the result depends on how the integrator
            // treats reversed limits.
            return _integrator.Integrate(f, a, b);
        }
    }
}
