/*
 * Holds an internal list helper that places an item at a given index, and a unit rescale for
 * MassMatrix values.
 */
using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    static class ExtensionMethods
    {
        /// <summary>
        /// An in-range index overwrites the item. Otherwise default(T) is padded up to the index
        /// and o is appended, so index 5 on a 3-item list adds two defaults and then o.
        /// </summary>
        internal static void AddOrSet<T>(this List<T> list, T o, int index)
        {
            while (index < list.Count)
            {
                list[index] = o;
                return;
            }
            while (list.Count < index)
            {
                list.Add(default(T));
            }
            list.Add(o);
        }

        public static void Scale(this MassMatrix massMatrix, double lengthScaleFactor, double densityScaleFactor)
        {
            // Mass scales by density·L³, and every inertia term scales by density·L⁵.
            var s3 = densityScaleFactor * lengthScaleFactor * lengthScaleFactor * lengthScaleFactor;
            var s5 = s3 * lengthScaleFactor * lengthScaleFactor;
            
            massMatrix.Mass *= s3;
            massMatrix.Ix *= s5;
            massMatrix.Iy *= s5;
            massMatrix.Iz *= s5;
            massMatrix.Ixy *= s5;
            massMatrix.Ixz *= s5;
            massMatrix.Iyz *= s5;
        }
    }
}
