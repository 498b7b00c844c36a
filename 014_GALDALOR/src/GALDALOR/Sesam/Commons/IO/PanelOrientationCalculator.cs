/*
 * Returns +1 or -1 for the winding of a panel's outline in the XY plane, using the shoelace sum
 * over its distinct nodes.
 */
namespace GALDALOR.Sesam.Commons.IO
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MELVENIX.Sesam.Commons.IO.Hydro.WamitFiles;
	using OBBEBEX.One.Geometry;

	public class PanelOrientationCalculator
	{
		public double CalculatePanelOrientation(int[] nodeIds, Dictionary<int, Point3D> allNodes)
		{
			return CalculateOrientation(nodeIds.Distinct().Select(id => allNodes[id]).ToList());
		}

		private static double CalculateOrientation(List<Point3D> points)
		{
			if (points.Count < 3)
			{
				throw new ArgumentException("At least three points are required to calculate orientation.");
			}

			double sum = 0;
			for (int i = 0; i < points.Count; i++)
			{
				Point3D current = points[i];
				Point3D next = points[(i + 1) % points.Count];
				// The sum equals twice the signed area; Z is ignored. For (0,0), (1,0), (0,1) it
				// is 1, so +1 (counterclockwise), while a zero sum gives -1.
				sum += (current.X - next.X) * (current.Y + next.Y);
			}

			return sum > 0 ? 1 : -1;
		}
	}
}
