/*
 * Reads a panel mesh from a stream as a flat sequence of numbers: a count header, two integers per
 * part, the node coordinates and then four node numbers per panel. The nodes are shared by all
 * parts. Each GeoPart keeps flat lists of zero-based indices into Nodes for its triangles and
 * quads. Load appends to Nodes and Parts, so calling it twice on one instance keeps the earlier
 * mesh as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBEBEX.One.Geometry;

namespace GALDALOR.Sesam.Commons.IO.Hydro
{
    public class GeoFile
    {
        public GeoFile()
        {
            this.Parts = new List<GeoPart>();
            this.Nodes = new List<Point3D>();
        }
        
        public List<Point3D> Nodes { get; private set; }
        public List<GeoPart> Parts { get; private set; }
                
        public void Load(Stream s)
        {
            using (var reader = new ParsingReader(s))
            {
                // The header is four integers in this order. The fourth is read only to keep the
                // reader in step with the data that follows.
                var numPart = reader.ReadInt();
                var numNode = reader.ReadInt();
                var numPanel = reader.ReadInt();
                reader.ReadInt(); //Unused number of panels i.e., sum of all triangles and quadrilaterals
                var startSecondOrderIndex = new List<int>();
                var startPanelIndex = new List<int>();
                // Each part contributes two integers, and a GeoPart is created for it in the same
                // order. Only the second integer is used below: it is compared against the
                // zero-based panel counter. For example, starts 0 and 10 put panels 0 to 9 in part
                // 0 and the rest in part 1.
                for (int i = 0; i < numPart; i++)
                {
                    startSecondOrderIndex.Add(reader.ReadInt());
                    startPanelIndex.Add(reader.ReadInt());
                    this.Parts.Add(new GeoPart());
                }
                for (int i = 0; i < numNode; i++)
                {
                    var x = reader.ReadDouble();
                    var y = reader.ReadDouble();
                    var z = reader.ReadDouble();
                    this.Nodes.Add(new Point3D(x, y, z));
                }
                // A panel belongs to the current part until its index reaches the next part's start
                // index, so parts must be listed in ascending panel order. With no parts, Parts[0]
                // throws.
                int partNumber = 0;
                var part = this.Parts[0];
                for (int i = 0; i < numPanel; i++)
                {
                    if (partNumber + 1 < numPart && i >= startPanelIndex[partNumber + 1])
                    {
                        partNumber++;
                        part = this.Parts[partNumber];
                    }
                    // Node numbers in the file are one-based, so each is shifted down by one to
                    // index into Nodes.
                    var c1 = reader.ReadInt() - 1;
                    var c2 = reader.ReadInt() - 1;
                    var c3 = reader.ReadInt() - 1;
                    // The fourth number decides the shape. Its absolute value minus one is tested
                    // against the node range. A 0 gives -1, so the panel is a triangle. A -5 with
                    // at least five nodes gives 4, so the panel is a quad using node 4.
                    var c4 = Math.Abs(reader.ReadInt()) - 1;
                    if ((c4 >= 0) && (c4 < numNode))
                        // Quad
                    {
                        part.AddQuad(c1, c2, c3, c4);
                    }
                    else // Triangle
                    {
                        part.AddTriangle(c1, c2, c3);
                    }
                }

            }
        }

        /// <summary>
        /// Holds the panels of one part as flat index lists, in file order. QuadIndices grows in
        /// groups of four and TriangleIndices in groups of three.
        /// </summary>
        public class GeoPart
        {
            public GeoPart()
            {
                this.TriangleIndices = new List<int>();
                this.QuadIndices = new List<int>();
            }

            public List<int> QuadIndices { get; private set; }
            public List<int> TriangleIndices { get; private set; }
      
            internal void AddQuad(int c1, int c2, int c3, int c4)
            {
                this.QuadIndices.Add(c1);
                this.QuadIndices.Add(c2);
                this.QuadIndices.Add(c3);
                this.QuadIndices.Add(c4);
            }

            internal void AddTriangle(int c1, int c2, int c3)
            {
                this.TriangleIndices.Add(c1);
                this.TriangleIndices.Add(c2);
                this.TriangleIndices.Add(c3);
            }
        }

    }
}
