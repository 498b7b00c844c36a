using System;
using Weldetec.Framework;
using Weldetec.MathInterface;
using Weldetec.Mathlib;

namespace Weldetec.Mathlib
{
    /// <summary>
    /// One-dimensional function minimization helpers.
    /// </summary>
    public class FunctionOptimization
    {
        /// <summary>
        /// GOLD is the golden ratio, used to magnify the bracket step by step.
        /// </summary>
        private const double GOLD = 1.618034;
        /// <summary>
        /// A parabolic step may extend at most GLIMIT times the current interval beyond cx.
        /// </summary>
        private const double GLIMIT = 100.0;
        private const double TINY = 1e-20;

        /// <summary>
        /// Given a function f, and given distinct initial points ax and bx,
        /// this routine searches in the downhill direction and returns ax, bx and cx
        /// that satisfy the conditions g(bx)less than g(ax) and g(bx)less than g(cx)
        /// </summary>
        /// <param name="func">Function to be bracketed</param>
        /// <param name="ax">Holds lower bracket position</param>
        /// <param name="bx">Holds middle bracket position</param>
        /// <param name="cx">Holds upper bracket position</param>
        /// <param name="fa">Value of function at ax</param>
        /// <param name="fb">Value of function at bx</param>
        /// <param name="fc">Value of function at cx</param>
        public void BracketMinimum(Function func, ref double ax, ref double bx, out double cx, out double fa, out double fb,
            out double fc)
        {
            double ulim, u, r, q, fu;
            double dum = 0.0;

            fa = func(ax);
            fb = func(bx);

            // Swap so that the search always goes downhill from ax to bx.
            if (fb > fa)
            {
                // With dum used as the throwaway slot, these two _Shift calls swap ax with bx and
                // fa with fb.
                _Shift(ref dum, ref ax, ref bx, ref dum);
                _Shift(ref dum, ref fb, ref fa, ref dum);
            }
            cx = bx + GOLD * (bx - ax);
            fc = func(cx);

            // The loop ends once fb <= fc, so bx is no higher than either end.
            while (fb > fc)
            {
                //Keep returning here until we bracket
                r = (bx - ax) * (fb - fc);
                q = (bx - cx) * (fb - fa);
                u = bx - ((bx - cx) * q - (bx - ax) * r) /
                    //Next statement just avoids dividing by zero
                    (2.0 * Math.Sign(q - r) * Math.Max(Math.Abs(q - r), TINY));
                ulim = bx + GLIMIT * (cx - bx);

                //Testing various posibilities:
                if ((bx - u) * (u - cx) > 0.0)
                {
                    //parabolic u is between bx and cx
                    //Try it
                    fu = func(u);

                    if (fu < fc)
                    {
                        //Got a min between bx and cx
                        ax = bx;
                        bx = u;
                        fa = fb;
                        fb = fu;

                        return;
                    }
                    else if (fu > fb)
                    {
                        //Got min between ax and u
                        cx = u;
                        fc = fu;

                        return;
                    }

                    //Parabolic fit no use. Use default gold step
                    u = cx + GOLD * (cx - bx);
                    fu = func(u);
                }
                else if ((cx - u) * (u - ulim) > 0.0)
                {
                    //Parabolic fit between c and its allowed limit
                    fu = func(u);

                    if (fu < fc)
                    {
                        double udum = cx + GOLD * (cx - bx);
                        // The parabolic point was still falling, so step further by GOLD beyond
                        // it.
                        _Shift(ref bx, ref cx, ref u, ref udum);
                        udum = func(u);
                        _Shift(ref fb, ref fc, ref fu, ref udum);
                    }
                }
                else
                {
                    if ((u - ulim) * (ulim - cx) >= 0.0)
                    {
                        //Limit parabolic u to maximum allowed value
                        u = ulim;
                        fu = func(u);
                    }
                    else
                    {
                        //Reject parabolic u, use gold step
                        u = cx + GOLD * (cx - bx);
                        fu = func(u);
                    }
                }

                _Shift(ref ax, ref bx, ref cx, ref u);
                _Shift(ref fa, ref fb, ref fc, ref fu);
            }
        }

        /// <summary>
        /// Shifts values left: a takes b, b takes c, c takes d. d keeps its value.
        /// </summary>
        protected static void _Shift(ref double a, ref double b, ref double c, ref double d)
        {
            a = b;
            b = c;
            c = d;
        }

        /// <summary>
        /// Copies the triple (d, e, f) into (a, b, c), used as point, value and derivative.
        /// </summary>
        protected static void _Move(ref double a, ref double b, ref double c, ref double d, ref double e, ref double f)
        {
            a = d;
            b = e;
            c = f;
        }
    }
}
