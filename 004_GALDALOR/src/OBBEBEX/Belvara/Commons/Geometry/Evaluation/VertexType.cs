/*
 * Declares an internal enum of five vertex kinds, InputVertex through UndeadVertex.
 */
namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation
{
    enum VertexType
    {
        InputVertex,
        SegmentVertex,
        FreeVertex,
        DeadVertex,
        UndeadVertex
    }
}
