using System;
using System.Collections.Generic;
using System.Linq;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Builds triangle meshes of a super element model for display: whole model, beams only,
	/// compartments for one load case, or a sphere.
	/// </summary>
	public static class SuperElementModelUtilities
	{
		public static TriangularMesh3D GetCompleteMesh(SuperElementModel model, ModelOptions options = null)
		{
			if (options == null)
			{
				options = new ModelOptions();
			}

			BeamMeshOptions meshOptions = new BeamMeshOptions
			{
				TriangulatePipes = true,
				NumberOfDivisions = options.NumberOfDivisions
			};

			var builder = new TriangularMesh3DBuilder(false);

			// The callback runs once per placed super element, with t as its placement transform
			// including any requested symmetry and translation.
			model.TraverseSuperElements(options.SymmetryYZ, options.SymmetryXZ, options.Translation, (shn, se, t) =>
			{
				var beamMesh = se.TriangulateBeams(meshOptions);
				var panelMesh = se.Triangulate(options.LoadCase);

				// A transform with negative determinant mirrors the geometry, so triangle winding
				// must be flipped to keep normals pointing outward.
				var flip = t.Determinant < 0;

				builder.Append(beamMesh, t, flip);
				builder.Append(panelMesh, t, flip);
			});

			return builder.ToMesh();
		}

		public static TriangularMesh3D CreateCompartmentGeometries(SuperElementModel model, int loadcase, List<int> excludedElementNumbers = null)
		{
			// With a single super element there is no hierarchy to merge, so the top level mesh is
			// returned directly without a builder.
			if (model.SuperElements.Count == 1)
			{
				return
					excludedElementNumbers == null ? 
					          model.TopLevelSuperElement.Triangulate(loadcase) :
					          model.TopLevelSuperElement.Triangulate(loadcase, excludedElementNumbers);
			}

			// Collects super element types that occur more than once among the top level children;
			// any such duplicate means this is not treated as a compartment model.
			var childrenGroupedByType = model.TopLevelSuperElement.HierarchyRoot.Children.GroupBy(x => x.SuperElementType, x => x.SuperElementType).Where(grouped => grouped.Count() > 1).Select(grouped => grouped.Key).ToList();

			if (childrenGroupedByType.Count > 0)
			{
				// If top level has more than one child it belongs to the same concept type it is not considered compartment model 
				return null;
			}
			var meshComponents = new List<Tuple<TriangularMesh3D, Matrix3D, bool>>();
			// For load case 0 or lower nothing is collected, so the result is an empty mesh from
			// the builder.
			if (loadcase >= 1)
			{
				// The super elements crossing the bodies have extra plates that are not enclosed by any body and it results in a ghost plate mes between neighbor sections.
				// hence, only the super elemnets that are enclosed by body are considered  
				model.TraverseSuperElements(
					(shn, superElement, t) =>
					{
						var compartmentMesh = superElement.Triangulate(loadcase);
						var flip = t.Determinant < 0;
						// Super elements without triangles for this load case are skipped so they
						// add nothing to the builder.
						if (compartmentMesh.TriangleIndices.Length > 0) //if there is a mesh
						{
							meshComponents.Add(new Tuple<TriangularMesh3D, Matrix3D, bool>(compartmentMesh, t.Inverse(), flip)); // invert to preven gap in the mesh 'u'.   
						}
					});
			}

			// If only one triangular mesh3d component and the transformation was identity matrix(possible due of being a ghost plate mesh group)
			// triangular mesh3d will be returned. This might be enough in some cases and skipping model builder, hence performance issue.
			// Please do not remove condition for performance issue.

			if (meshComponents.Count == 1 && meshComponents[0].Item2.IsIdentity && !meshComponents[0].Item3) 
			{
				 return meshComponents[0].Item1;
			}

			var builder = new TriangularMesh3DBuilder(false);
			foreach (var tuple in meshComponents)
			{
				var mesh = tuple.Item1;
				var t = tuple.Item2;
				var flip = tuple.Item3;
				builder.Append(mesh, t, flip);
			}

			return builder.ToMesh();
		}

		/// <summary>
		/// Creates a mesh representing of all beams in the specified model.
		/// </summary>
		/// <remarks>If any beams in the model are pipes, each pipe is returned as an eight-sided prism.</remarks>
		/// <param name="model">The model to be meshed.</param>
		/// <param name="options">Options specifying model exterior and meshing accuracy.</param>
		/// <returns>A triangular mesh representing the beams in the model.</returns>
		public static TriangularMesh3D GetBeamMesh(SuperElementModel model, ModelOptions options = null)
		{
			if (options == null)
			{
				options = new ModelOptions();
			}

			BeamMeshOptions meshOptions = new BeamMeshOptions
			{
				TriangulatePipes = true,
				NumberOfDivisions = options.NumberOfDivisions
			};

			var builder = new TriangularMesh3DBuilder(false);

			model.TraverseSuperElements(options.SymmetryYZ, options.SymmetryXZ, options.Translation, (shn, se, t) =>
			{
				var beamMesh = se.TriangulateBeams(meshOptions);

				var flip = t.Determinant < 0;

				builder.Append(beamMesh, t, flip);
			});

			return builder.ToMesh();
		}

		/// <summary>
		/// Starts from an octahedron of eight faces and splits each face into sixteen triangles,
		/// projecting every new vertex onto the sphere.
		/// </summary>
		public static TriangularMesh3D CreateSphereMesh(Point3D center, double radius)
		{
			// The radius is enlarged by a fixed factor before building, so the faceted surface
			// does not lie wholly inside the requested sphere.
			radius = 1.0314016312731030 * radius;

			var tetras = new List<Tuple<Point3D, Point3D, Point3D>>();

			var n = center + new Vector3D(0, 0, radius);
			var s = center + new Vector3D(0, 0, -radius);
			var e = center + new Vector3D(radius, 0, 0);
			var nw = center + new Vector3D(0, radius, 0);
			var w = center + new Vector3D(-radius, 0, 0);
			var se = center + new Vector3D(0, -radius, 0);

			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(e, nw, n));
			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(nw, w, n));
			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(w, se, n));
			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(se, e, n));

			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(nw, e, s));
			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(w, nw, s));
			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(se, w, s));
			tetras.Add(new Tuple<Point3D, Point3D, Point3D>(e, se, s));

			// Returns the direction halfway between two surface points, pushed back out to the
			// sphere radius; the sum is never zero here because no two inputs are opposite.
			Func<Point3D, Point3D, Point3D> mid = (p0, p1) =>
			{
				var m = p0 - center + (p1 - center);
				return center + (radius * m.Normalized());
			};

			var builder = new TriangularMesh3DBuilder(false);

			foreach (var tuple in tetras)
			{
				var a = tuple.Item1;
				var b = tuple.Item2;
				var c = tuple.Item3;

				var ab = mid(a, b);
				var bc = mid(b, c);
				var ac = mid(a, c);

				var aab = mid(a, ab);
				var abb = mid(b, ab);
				var bbc = mid(b, bc);
				var bcc = mid(c, bc);
				var acc = mid(c, ac);
				var aac = mid(a, ac);
				var aabb = mid(ab, ac);
				var abbc = mid(ab, bc);
				var acab = mid(ac, bc);

				// The sixteen triangles keep the winding of the parent face a, b, c so all normals
				// face the same way.
				builder.Add(a, aab, aac, 0, 0, 0);
				builder.Add(aab, aabb, aac, 0, 0, 0);
				builder.Add(aab, ab, aabb, 0, 0, 0);
				builder.Add(ab, abbc, aabb, 0, 0, 0);
				builder.Add(ab, abb, abbc, 0, 0, 0);
				builder.Add(abb, bbc, abbc, 0, 0, 0);
				builder.Add(abb, b, bbc, 0, 0, 0);
				builder.Add(aac, aabb, ac, 0, 0, 0);
				builder.Add(aabb, acab, ac, 0, 0, 0);
				builder.Add(aabb, abbc, acab, 0, 0, 0);
				builder.Add(abbc, bc, acab, 0, 0, 0);
				builder.Add(abbc, bbc, bc, 0, 0, 0);
				builder.Add(ac, acab, acc, 0, 0, 0);
				builder.Add(acab, bcc, acc, 0, 0, 0);
				builder.Add(acab, bc, bcc, 0, 0, 0);
				builder.Add(acc, bcc, c, 0, 0, 0);
			}

			// One zero thickness per triangle index, so the thickness list matches the index
			// count.
			builder.NodeThickness = new List<double>();
			for (int i = 0; i < builder.TriangleIndices.Count; i++)
			{
				builder.NodeThickness.Add(0);
			}

			return builder.ToMesh();
		}

		public class ModelOptions
		{
			public ModelOptions()
			{
				// Defaults to 20 divisions and load case 0.
				this.NumberOfDivisions = 20;
				this.LoadCase = 0;
			}

			public bool SymmetryXZ { get; set; }

			public bool SymmetryYZ { get; set; }

			public Vector3D Translation { get; set; }

			public int NumberOfDivisions { get; set; }

			public int LoadCase { get; set; }

			/// <summary>
			/// Squared angular step scaled by two thirds; with the default 20 divisions, alfa is
			/// pi/20 and the value is about 0.0164.
			/// </summary>
			public double BeamVolumeAccuracy
			{
				get
				{
					var alfa = Math.PI / this.NumberOfDivisions;
					return 2.0 * alfa * alfa / 3.0;
				}

				set
				{
					double alfa = value;
					// Inverts the getter and rounds up, so the setter never yields fewer divisions
					// than needed; 0.0164 gives back 20.
					var beamResolution = Math.Ceiling(Math.PI * Math.Sqrt(2.0 / (3.0 * alfa)));
					this.NumberOfDivisions = Convert.ToInt32(beamResolution);
				}
			}
		}
	}
}
