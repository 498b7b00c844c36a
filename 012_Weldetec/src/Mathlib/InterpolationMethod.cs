/*
 * Names linear and cubic interpolation; no member has the value zero.
 */
namespace Weldetec.Mathlib
{
    public enum InterpolationMethod
    {
        Linear = 1,
        Cubic = 2
    }
}
