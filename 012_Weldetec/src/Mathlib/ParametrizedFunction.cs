/*
 * Adapts a delegate taking x and a parameter array to IParametricFunction, passing the current
 * Parameters on every Value call.
 */
namespace Weldetec.Mathlib
{
    using Weldetec.MathInterface;

    public class ParametrizedFunction : IParametricFunction
    {
        Weldetec.MathInterface.ParametricFunction _func;

        public ParametrizedFunction(Weldetec.MathInterface.ParametricFunction func)
        {
            _func = func;
        }

        public double[] Parameters { get; set; }

        public double Value(double x)
        {
            // Reads Parameters at each call, so a newly assigned parameter set takes effect
            // immediately.
            return _func(x, Parameters);
        }
    }

}
