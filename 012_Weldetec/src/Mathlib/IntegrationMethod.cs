/*
 * Names two ODE integration schemes: adaptive Runge-Kutta and Bulirsch-Stoer.
 */
namespace Weldetec.Mathlib
{
    public enum IntegrationMethod
    {
        AdaptiveRungeKutta = 0,
        BulirschStoer = 1
    }
}
