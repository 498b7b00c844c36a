using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;
using Vector3D = OBBEBEX.One.Geometry.Vector3D;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// 2-noded or 3-noded beam element
	/// </summary>
	public class Beam : Element
	{
		public BeamElementData Data { get; set; }
		public int[] EccentricityIndices { get; set; }
		public Vector3D[] LocalZ { get; set; } // 1 or 2 (or maybe NumberOfNodes) direction vectors
		public BeamSection Section { get; set; }

		/// <summary>
		/// Returns the number of nodes for the given element type.
		/// </summary>
		public static int GetNumberOfNodes(int eltyp)
		{
			// Maps the numeric element type to a node count; any type not listed returns 0, which
			// callers can use to tell that this class does not handle the type.
			switch ((ElementType)eltyp)
			{
				case ElementType.TRUSS:
				case ElementType.GLMA:
				case ElementType.BEAS:
					// Truss, 2-Noded mass element, Beam
					return 2;
				case ElementType.SECB:
					// Simple curved beam for plane systems
					return 3;
				case ElementType.BTSS:
					// 3 node general curved beam
					return 3;
			}
			return 0;
		}

		public override int[] GetLines(int llc)
		{
			return null;
		}

		/// <summary>
		/// Without a plane the whole beam is summed segment by segment; with a plane only the part
		/// on the negative side counts, and a segment lying in the plane counts at half its area.
		/// Returns an empty matrix when there is no beam data, or no density from either the
		/// argument or the material.
		/// </summary>
		public override MassMatrix GetMassMatrix(SuperElement parent, Plane? crossSection, double? inputDensity = default(double?))
		{
			if (Data == null)
				return new MassMatrix();

			if (Material == null && !inputDensity.HasValue)
				return new MassMatrix();

			// An explicit density overrides the material, so a missing material is allowed when a
			// density is passed.
			var density = inputDensity.HasValue ? inputDensity.Value : Material.Density;
			var area = Data.Area;

			var massMatrix = new MassMatrix();

			// Each consecutive node pair is one straight segment, so a 3-noded beam gives two
			// segments and a beam with fewer than two nodes gives an empty matrix.
			for (var i = 1; i < NodeIndices.Length; i++)
			{
				var p1 = GetNodeWithEccentricity(parent, i - 1);
				var p2 = GetNodeWithEccentricity(parent, i);

				if (!crossSection.HasValue)
				{
					MassMatrix segmentMass = ElementHelper.GetSegmentMassMatrix(p1, p2, density, area);
					massMatrix.Add(segmentMass);
				}
				else
				{
					var plane = crossSection.Value;
					// The intersection may not be on the line between p1 and p2, but rather on its extension.
					var intersectionPoint = plane.LineIntersection(p1, p2);
					// The same in-plane tolerance is used by the point mass element, so beams and
					// masses on the plane are classified alike.
					double tolerance = 1.0e-8;
					if (Point3D.IsUndefined(intersectionPoint)) //if no intersection...
					{
						if (plane.IsPointInPlane(p1, tolerance)) //..2 points lie in the plane, so only weight in cross section
						{
							// Half the area gives half the mass, so a segment shared by two sides
							// of the plane is not counted in full on both.
							massMatrix.Add(ElementHelper.GetSegmentMassMatrix(p1, p2, density, 0.5 * area));
						}
						else 
						{
							// With no intersection and p1 off the plane, the whole segment is
							// parallel to the plane, so the side of p1 decides for both ends.
							double d = plane.GetPointSide(p1);
							if (d < 0)
							{
								massMatrix.Add(ElementHelper.GetSegmentMassMatrix(p1, p2, density, area));
							}
						}
					}
					else //..if intersection found...
					{
						if (plane.IsPointInPlane(p1, tolerance) && plane.IsPointInPlane(p2,tolerance)) //... and both points lie in the plane, only cross section weight counted
						{
							massMatrix.Add(ElementHelper.GetSegmentMassMatrix(p1, p2, density, 0.5 * area));
						}
						else
						{
							double d1 = plane.GetPointSide(p1);
							double d2 = plane.GetPointSide(p2);
							// The product test keeps the same-side cases apart from the crossing
							// ones; a zero product means one end touches the plane and the sum
							// then picks the side.
							if(d1 + d2 > 0 && d1*d2 >= 0) // if d1 and d2 on same side then points on positive side out of interest
							{
								// do nothing
							}
							else if (d1 + d2 < 0 && d1*d2 >= 0) // if d1 and d2 on same side then points on negative side of interest
							{
								massMatrix.Add(ElementHelper.GetSegmentMassMatrix(p1, p2, density, area));
							}
							else if (d1 < 0) // if opposite side, but d1 on positive, then d2 on negative, x in between
							{
								// Here d1 is negative and d2 positive, so only the piece from p1
								// up to the plane is counted.
								massMatrix.Add(ElementHelper.GetSegmentMassMatrix(p1, intersectionPoint, density, area));
							}
							else // otherwise d2 on negative side
							{
								massMatrix.Add(ElementHelper.GetSegmentMassMatrix(p2, intersectionPoint, density, area));
							}
						}
					}
				}
			}

			return massMatrix;
		}

		public override Rect3D GetBounds(SuperElement parent)
		{
			var options = new BeamMeshOptions
			{
				OptimizeForCalculations = false,
				TriangulatePipes = true
			};
			// Pipes are triangulated and no calculation shortcuts are taken, so the box covers the
			// full drawn outer surface and not just the node line.
			return GetOuterGeometry(parent, options).GetBounds();
		}

		public TriangularMesh3D GetTriangularMesh(SuperElement parent, BeamMeshOptions options)
		{
			BeamSectionGeometry geometry = Section.GetGeometry(options);
			// Smooth sections share side vertices so normals blend around the outline; sharp
			// corners such as box sections keep separate vertices unless the mesh is only for
			// calculations.
			bool shareSideVertices = options.OptimizeForCalculations || geometry.IsSmooth;
			bool shareCapVertices = options.OptimizeForCalculations;
			return GetTriangularMesh(parent, geometry.Points, geometry.OutlineIndices, geometry.EndCapIndices, shareSideVertices, shareCapVertices);
		}

		public TriangularMesh3D GetOuterGeometry(SuperElement parent, BeamMeshOptions options)
		{
			if (Section == null)
				throw new InvalidOperationException("Beam section not defined.");

			BeamSectionGeometry geometry = Section.GetGeometry(options);
			bool shareSideVertices = options.OptimizeForCalculations || geometry.IsSmooth;
			bool shareCapVertices = options.OptimizeForCalculations;
			return GetTriangularMesh(parent, geometry.OuterPoints, geometry.OuterIndices, geometry.OuterEndCapIndices, shareSideVertices, shareCapVertices);
		}

		public TriangularMesh3D GetInnerGeometry(SuperElement parent, BeamMeshOptions options)
		{
			BeamSectionGeometry geometry = Section.GetGeometry(options);

			// Solid sections have no inner outline, so null means there is no inner surface.
			if (geometry.InnerIndices == null)
				return null;

			bool shareSideVertices = options.OptimizeForCalculations || geometry.IsSmooth;
			bool shareCapVertices = options.OptimizeForCalculations;
			return GetTriangularMesh(parent, geometry.InnerPoints, geometry.InnerIndices, geometry.InnerEndCapIndices, shareSideVertices, shareCapVertices);
		}

		private TriangularMesh3D GetTriangularMesh(SuperElement parent, Point[] sectionPoints, int[] outline, int[] endCapTriangles, bool shareSideVertices, bool shareCapVertices)
		{
			var points = NodeIndices.Select((nodeIndex, i) =>
			{
				return GetNodeWithEccentricity(parent, i);
			}).ToArray();

			var builder = new TriangularMesh3DBuilder();
			// LocalZ must be set before meshing; the builder receives one or more direction
			// vectors as loaded.
			builder.AddBeam(points, LocalZ.ToArray(), sectionPoints, outline, endCapTriangles, shareSideVertices, shareCapVertices);
			return builder.ToMesh();
		}

		public VolumeResult GetVolume(SuperElement parent, Plane? crossSection)
		{
			if (Material == null)
				return new VolumeResult();

			// Volume is taken as mass over density, so the same cutting-plane rules as the mass
			// apply. With Density 7850 and mass 785, the volume is 0.1.
			var massMatrix = GetMassMatrix(parent, crossSection);

			return new VolumeResult
			{
				CenterOfVolume = massMatrix.CenterOfGravity,
				Volume = massMatrix.Mass / Material.Density
			};
		}

		public override bool IsContainedInLoadCase(int llc)
		{
			// Beams are treated as present in load cases 0 and 1 only.
			return llc <= 1;
		}

		internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
		{
			base.SetReferences(elref, temporaryData);
			int matNo = elref.MatNo;
			if (matNo > 0)
				Material = temporaryData.GetMaterial(matNo);
			int geoNo = elref.GeoNo;
			if (geoNo > 0)
				Data = temporaryData.GetBeamElementData(geoNo);

			// This is Nastran (needed for backwards compatibility):
			if (geoNo > 0)
			{
				Section = temporaryData.GetBeamSection(geoNo);

				if (Section == null && Data != null)
				{
					// most likely reading a fastsil file
					Section = new GeneralSection { Area = Data.Area };
				}
			}
			else if (geoNo == 0 && Data != null)
			{
				// probably reading a fastsil file
				Section = new GeneralSection { Area = Data.Area };
			}
			// This is needed for if we want to support headerless fastsil
			else if (elref.GeoNos != null && elref.GeoNos.Length > 0)
			{
				var sectionIndex = elref.GeoNos[0];
				Section = temporaryData.GetBeamSection(sectionIndex);

				if (Section == null && Data != null)
				{
					// most likely reading a fastsil file
					Section = new GeneralSection { Area = Data.Area };
				}
			}
			// This is probably still GeniE ( BEAS2, BEPS2)
			else if (Data != null)
			{
				// probably reading a fastsil file
				Section = new GeneralSection { Area = Data.Area };
			}

			// Eccentricity numbers in the input are 1-based and stored as 0-based; -1 marks no
			// offset, and EccNo -1 means there is one number per node.
			if (elref.EccNo > 0)
			{
				EccentricityIndices = new[] { elref.EccNo - 1 };
			}
			else if (elref.EccNo == 0)
			{
				EccentricityIndices = new[] { -1 }; // -1 indicates no eccentricties
			}
			else if (elref.EccNo == -1)
			{
				EccentricityIndices = elref.EccNos.Select(eccno => eccno - 1).ToArray();
			}

			// TransNo -1 means one local z vector per node; with no transformation LocalZ stays
			// null and meshing and labels would fail.
			if (elref.TransNo > 0)
			{
				LocalZ = new[] { temporaryData.GetLocalZ(elref.TransNo) };
			}
			if (elref.TransNo == -1)
			{
				LocalZ = elref.TransNos.Select(transno => temporaryData.GetLocalZ(transno)).ToArray();
			}
		}

		public Point3D GetNodeWithEccentricity(SuperElement parent, int i)
		{
			if (EccentricityIndices != null)
			{
				// Could have fewer EccentricityIndices than nodes, then the first index should be used per Mechtest > 6 & 7
				var j = i < EccentricityIndices.Length ? i : 0;
				return parent.GetNodePointWithEccentricity(NodeIndices[i], EccentricityIndices[j]);
			}
			else
			{
				return parent.GetNodePoint(NodeIndices[i]);
			}
		}

		public Point3D[] GetNodesWithEccentricity(SuperElement parent)
		{
			var result = new Point3D[NodeIndices.Length];
			if (EccentricityIndices != null)
			{
				// Could have fewer EccentricityIndices than nodes, then the first index should be used per Mechtest > 6 & 7
				for (int i = 0; i < NodeIndices.Length; i++)
				{
					var j = i < EccentricityIndices.Length ? i : 0;
					result[i] = parent.GetNodePointWithEccentricity(NodeIndices[i], EccentricityIndices[j]);
				}
			}
			else
			{
				for (int i = 0; i < NodeIndices.Length; i++)
				{
					result[i] = parent.GetNodePoint(NodeIndices[i]);
				}
			}
			return result;
		}

		#region Overrides of Element

		public override IEnumerable<LabelPosition> GetLabelPositions(SuperElement parent, int loadCase)
		{
			var elementPoints = NodeIndices.Select((nodeIndex, i) => GetNodeWithEccentricity(parent,i)).ToList();

			for (int i = 0; i + 1 < elementPoints.Count; i++)
			{
				// TextDirection: Vector from node 1 to 2.
				var textDirection = elementPoints[i + 1] - elementPoints[i];

				// Position: Midpoint.
				var position = elementPoints[i] + 0.5 * textDirection;

				// UpDirection: Local z-axis for first point, or the mean of the two local z-axis.
				var upDirection = LocalZ.Length > i + 1 ? (0.5 * (LocalZ[i] + LocalZ[i + 1])) : LocalZ[0];

				textDirection = textDirection.Normalized();
				upDirection = upDirection.Normalized();

				// Text direction and up direction are normalized first so the normal has unit
				// length when they are perpendicular.
				var normal = Vector3D.CrossProduct(textDirection, upDirection);

				yield return new LabelPosition
				{
					Position = position,
					TextDirection = textDirection,
					UpDirection = upDirection,
					Normal = normal
				};
			}

		}

		#endregion

		/// <summary>
		/// Length of segment i, from node i to node i+1; i must be less than the node count minus
		/// one.
		/// </summary>
		public double GetLength(SuperElement parent, int i)
		{
			var p1 = GetNodeWithEccentricity(parent, i);
			var p2 = GetNodeWithEccentricity(parent, i + 1);
			return p1.DistanceTo(p2);
		}

		public bool IsHollow()
		{
			// Box sections are always hollow; pipes count as hollow only with a positive inner
			// diameter.
			if (Section is BoxSection)
				return true;
			var pipeSection = Section as PipeSection;
			return pipeSection != null && pipeSection.InnerDiameter > 0;
		}
	}
}
