/*
 * Point mass at one node, optionally shifted by an eccentricity, whose local mass matrix is
 * rotated to global axes by LocalTransformation. SetReferences must run first to fill the mass
 * matrix, transformation and eccentricity from the loader's numbered records. GetMassMatrix then
 * returns the whole mass, half of it or nothing, depending on where the node lies relative to an
 * optional cross-section plane.
 */
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	public class OneNodedMassElement : MassElement
	{
		/// <summary>
		/// Zero based.
		/// </summary>
		public int EccentricityIndex { get; private set; }
		public OneNodedElementMassMatrix ElementMassMatrix { get; private set; }

		public Point3D GetPosition(SuperElement parent)
		{
			return parent.GetNodePoint(NodeIndices[0]);
		}

		public Point3D GetPositionWithEccentricity(SuperElement parent)
		{
			return parent.GetNodePointWithEccentricity(NodeIndices[0], EccentricityIndex);
		}

		public Matrix3D LocalTransformation { get; private set; }

		public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = default(double?))
		{
			// Returns null, not an empty matrix, when no mass record was attached, so callers must
			// check.
			if (ElementMassMatrix == null)
				return null;

			Point3D position = parent.GetNodePointWithEccentricity(NodeIndices[0], EccentricityIndex);

			MassMatrix globalMassMatrix = ElementMassMatrix.MassMatrix.Transform(LocalTransformation);
			MassMatrix result = new MassMatrix();
			if (!crossSection.HasValue)
			{
				result.AddPointMass(position, globalMassMatrix);
				return result;
			}

			Plane plane = crossSection.Value;

			double tolerance = 1.0e-8;
			var isMassElementInCrossSection = plane.IsPointInPlane(position, tolerance);
			if (isMassElementInCrossSection)
			{
				// A point in the plane counts half its mass, as Beam does for in-plane segments;
				// e.g. mass 10 gives 5, with the centre, radii of gyration and centrifugal moments
				// kept unchanged.
				var main = new MassMatrix(
					mass: globalMassMatrix.Mass / 2, 
					centerOfGravity: globalMassMatrix.CenterOfGravity, 
					radiusOfGyrationX: globalMassMatrix.RadiusOfGyrationX, 
					radiusOfGyrationY: globalMassMatrix.RadiusOfGyrationY, 
					radiusOfGyrationZ: globalMassMatrix.RadiusOfGyrationZ, 
					centrifugalMomentXY: globalMassMatrix.CentrifugalMomentXY, 
					centrifugalMomentXZ: globalMassMatrix.CentrifugalMomentXZ, 
					centrifugalMomentYZ: globalMassMatrix.CentrifugalMomentYZ);
				result.AddPointMass(position,main);
				return result;
			}

			var side = plane.GetPointSide(position);
			if (side < 0) // get all of the masses on the negative side
			{
				result.AddPointMass(position, globalMassMatrix);
				return result;
			}

			return result; // otherwise return empty massmatrix
		}

		public override int[] GetLines(int llc)
		{
			return null;
		}

		public override bool IsContainedInLoadCase(int llc)
		{
			return llc == 0;
		}

		internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
		{
			// The base call returns early for mass elements, so MatNo selects a mass record rather
			// than a material; a record of another type leaves ElementMassMatrix null.
			base.SetReferences(elref, temporaryData);

			if (elref.MatNo > 0)
			{
				ElementMassMatrix = temporaryData.GetMassElement(elref.MatNo) as OneNodedElementMassMatrix;
			}
			if (elref.TransNo > 0)
			{
				LocalTransformation = temporaryData.GetTransformation(elref.TransNo);
			}
			else if (elref.TransNo < 0)
			{
				LocalTransformation = temporaryData.GetTransformation(elref.TransNos[0]);
			}
			else
			{
				LocalTransformation = Matrix3D.Identity;
			}

			// EccNo is 1-based: 3 gives index 2, 0 gives -1 for no eccentricity, and a negative
			// value takes the first entry of EccNos.
			if (elref.EccNo > 0)
			{
				EccentricityIndex = elref.EccNo - 1;
			}
			else if (elref.EccNo == 0)
			{
				EccentricityIndex = -1;
			}
			else if (elref.EccNo < 0)
			{
				EccentricityIndex = elref.EccNos[0] - 1;
			}
		}
	}
}
