namespace Weldetec.Integrator
{
    /// <summary>
    /// Implementation of the Romberg integration algorithm.
    /// </summary>
    public enum RombergIntegrationImplementation
    {
        /// <summary>
        /// Straightforward M2 implementation with fixed step size
        /// </summary>
        Simple = 0,

        /// <summary>
        /// Optimized algorithm with 2^n step sizes and
        /// built in convergence process
        /// </summary>
        Mofa = 1
    }


}
