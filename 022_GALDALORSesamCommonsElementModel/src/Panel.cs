using System;
using System.Collections.Generic;
using OBBEBEX.One.Geometry;
using GALDALOR.Sesam.Commons.Geometry.Evaluation;

namespace GALDALOR.Sesam.Commons.ElementModel
{
	public abstract class Panel : Element
	{
		public abstract void GetHydroPressureSideNormals(SuperElement parent, int llc, out Point3D[] centers, out Vector3D[] normals);

		/// <summary>
		/// Extracts the center points withouth storing any redundant data.
		/// </summary>
		public abstract Point3D[] GetCenterPoints(SuperElement parent, int llc);

		protected abstract int[,] GetFaceArray();

		protected abstract int[,] GetLineArray();

		public Matrix3D LocalTransformation { get; private set; }

		internal override void SetReferences(ElementDataReference elref, SuperElementLoader temporaryData)
		{
			base.SetReferences(elref, temporaryData);
			// With TransNo zero the transformation is left unset.
			if (elref.TransNo > 0)
			{
				LocalTransformation = temporaryData.GetTransformation(elref.TransNo);
			}
			else if (elref.TransNo < 0)
			{
				LocalTransformation = temporaryData.GetTransformation(elref.TransNos[0]);
			}
		}


		public override int[] GetLines(int llc)
		{
			var lineArray = GetLineArray();
			var list = new List<int>();
			// Each row is a polyline; entries that are zero or negative are skipped and
			// consecutive corners make line pairs.
			for (int i = 0; i <= lineArray.GetUpperBound(0); i++)
			{
				var faceList = new List<int>();
				for (int j = 0; j <= lineArray.GetUpperBound(1); j++)
				{
					if (lineArray[i, j] > 0)
						faceList.Add(lineArray[i, j]);
				}
				for (int j = 0; j + 1 < faceList.Count; j++)
				{
					list.Add(faceList[j]);
					list.Add(faceList[j + 1]);
				}
			}

			return ToNodeIndices(list);
		}

		/// <summary>
		/// Returns the triangles of the element in question.
		/// The triangles are assumed to have a vertex numbering leading to "outward pointing"
		/// normals to the geometry.
		/// </summary>
		/// <returns>An array with <code>3 x n</code> numbers, where <code>n</code> is the number of triangles.</returns>
		protected virtual int[] GetTriangleArray()
		{
			var faceArray = GetFaceArray();
			var list = new List<int>();
			for (var i = 0; i <= faceArray.GetUpperBound(0); i++)
			{
				var faceList = new List<int>();
				for (var j = 0; j <= faceArray.GetUpperBound(1); j++)
				{
					// -1 marks unused slots in rows of faces that have fewer corners.
					if (faceArray[i, j] != -1)
						faceList.Add(faceArray[i, j]);
				}

				// Triangulate the polygon.
				PolygonHelper.TriangulatePolygon(faceList, list);
			}

			return list.ToArray();
		}

		protected int[] GetTrianglesInternal(bool reverse)
		{
			var triangles = GetTriangleArray();

			if (reverse)
			{
				// Reversing the whole flat array reverses the order inside each triangle, which
				// flips its normal, and also reverses the order of the triangles.
				var reversed = new int[triangles.Length];
				var j = triangles.Length - 1;
				for (int i = 0; i < triangles.Length; i++)
				{
					reversed[j] = triangles[i];
					j--;
				}
				triangles = reversed;
			}

			return ToNodeIndices(triangles);
		}

		#region Overrides of Element

		public override IEnumerable<LabelPosition> GetLabelPositions(SuperElement parent, int loadCase)
		{
			var faceArray = new List<int[]>();
			GetFaces(loadCase, faceArray);
			if (faceArray.Count == 0)
			{
				yield break;
			}
			foreach (var face in faceArray)
			{
				var points = GetPoints(parent, face);
				var normal = PolygonHelper.GetNormal(points);
				// UnitZ is used as reference unless the normal is close to Z, where the cross
				// product would nearly vanish and UnitY is used instead.
				var textDirection = Vector3D.CrossProduct(Math.Abs(normal.Z) < 0.9 ? Vector3D.UnitZ : Vector3D.UnitY, normal); // panel text is orienetd "along Y" If the element normal is mostly "along Z", it is orieinted "along X"
				var upDirection = Vector3D.CrossProduct(normal, textDirection);
				var position = PolygonHelper.GetCenter(points);

				yield return new LabelPosition
				{
					Position = position,
					Normal = normal,
					TextDirection = textDirection,
					UpDirection = upDirection
				};
			}
		}

		#endregion
	}
}
