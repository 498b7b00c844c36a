using System.Collections.Generic;

namespace OBBEBEX.Belvara.Commons.Geometry.Evaluation.Geometry {
    /// <summary>
    /// Interface for polygons
    /// </summary>
    public interface IPolygon {
        /// <summary>
        /// Gets the points of the polygon.
        /// </summary>
        List<Vertex> Points { get; }

        /// <summary>
        /// Gets the segments of the polygon.
        /// </summary>
        List<ISegment> Segments { get; }

        /// <summary>
        /// Gets the holes of the polygon.
        /// </summary>
        List<Point> Holes { get; }

        /// <summary>
        /// Gets the regions of the polygon.
        /// </summary>
        List<RegionPointer> Regions { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this polygon has point markers.
        /// </summary>
        /// <value>
        /// true if this polygon has point markers; otherwise, false.
        /// </value>
        bool HasPointMarkers { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this polygon has segment markers.
        /// </summary>
        /// <value>
        /// true if this polygon has segment markers; otherwise, false.
        /// </value>
        bool HasSegmentMarkers { get; set; }

        /// <summary>
        /// Bounding rectangle of the polygon's points.
        /// </summary>
        Rectangle Bounds();

        void Add(Vertex vertex);

        /// <summary>
        /// The insert flag is forwarded to the implementation.
        /// </summary>
        void Add(ISegment segment, bool insert = false);

        /// <summary>
        /// index selects which of the segment's vertices is added to Points.
        /// </summary>
        void Add(ISegment segment, int index);

        /// <summary>
        /// When hole is true the contour encloses a hole rather than a region.
        /// </summary>
        void Add(Contour contour, bool hole = false);

        /// <summary>
        /// The given point marks the hole enclosed by the contour.
        /// </summary>
        void Add(Contour contour, Point hole);
    }
}
