/*
 * Wraps a square stiffness matrix with six rows and columns per node and rescales it in place for
 * new length and density units. The constructor checks the shape and derives the node count. Scale
 * uses that count to split the matrix into blocks.
 */
using System;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class ElementStiffnessMatrix
    {
        public int NumberOfNodes { get; }
        public double[,] StiffnessMatrix { get; }

        public ElementStiffnessMatrix(double[,] stiffnessMatrix)
        {
            StiffnessMatrix = stiffnessMatrix;

            var m = StiffnessMatrix.GetLength(0);
            var n = StiffnessMatrix.GetLength(1);
            if (m != n)
            {
                throw new ArgumentException("Matrix is not a square matrix.");
            }

            // Integer division. A 13x13 matrix gives 2 here, and the check below rejects it
            // because 2 * 6 is not 13.
            NumberOfNodes = stiffnessMatrix.GetLength(0) / 6;
            if (NumberOfNodes * 6 != stiffnessMatrix.GetLength(0))
            {
                throw new ArgumentException("Matrix dimensions are not a factor of six.");
            }
        }

        public void Scale(double lengthScaleFactor, double densityScaleFactor)
        {
            // sK is density times length to the fourth. The upper-left block (first 3N rows and
            // columns) gets density·L³, the lower-right block density·L⁵, and the mixed blocks
            // density·L⁴. For N = 1, L = 2 and density 1, the factors are 8, 32 and 16.
            var sK = densityScaleFactor * lengthScaleFactor * lengthScaleFactor * lengthScaleFactor * lengthScaleFactor;
            var rows = StiffnessMatrix.GetLength(0);
            var cols = StiffnessMatrix.GetLength(1);
            if (rows != 6 * NumberOfNodes || cols != 6 * NumberOfNodes)
            {
                throw new ArgumentException("Matrix dimension is not 6x6 or 12x12.");
            }
            for (int r = 0; r < 6 * NumberOfNodes; r++)
            {
                for (int c = 0; c < 6 * NumberOfNodes; c++)
                {
                    if (r < 3 * NumberOfNodes && c < 3 * NumberOfNodes)
                    {
                        StiffnessMatrix[r, c] *= sK / lengthScaleFactor;
                    }
                    else if (r >= 3 * NumberOfNodes && c >= 3 * NumberOfNodes)
                    {
                        StiffnessMatrix[r, c] *= sK * lengthScaleFactor;
                    }
                    else
                    {
                        StiffnessMatrix[r, c] *= sK;
                    }
                }
            }
        }
    }
}
