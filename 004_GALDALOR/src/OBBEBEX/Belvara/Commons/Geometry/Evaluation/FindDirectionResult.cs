/*
 * Declares an internal enum with three named direction-finding outcomes.
 */
namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation
{
    enum FindDirectionResult
    {
        Within,
        Leftcollinear,
        Rightcollinear,
    }
}
