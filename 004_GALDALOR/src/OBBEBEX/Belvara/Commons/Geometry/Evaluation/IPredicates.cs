/*
 * Declares predicates over Point values: CounterClockwise, InCircle and two FindCircumcenter
 * overloads, one taking an extra offconstant, both writing xi and eta through ref parameters.
 */
namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation
{
    using OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry;

    public interface IPredicates
    {
        double CounterClockwise(Point a, Point b, Point c);
        double InCircle(Point a, Point b, Point c, Point p);
        Point FindCircumcenter(Point org, Point dest, Point apex,
            ref double xi, ref double eta);
        Point FindCircumcenter(Point org, Point dest, Point apex,
            ref double xi, ref double eta,
            double offconstant);
    }
}
