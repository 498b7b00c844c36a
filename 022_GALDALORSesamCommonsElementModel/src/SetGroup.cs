/*
 * Holds one set's member numbers, kept unique by a hash set, together with its origin type and set
 * type.
 */
using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class SetGroup
    {
        public SetGroup()
        {
            Members = new HashSet<int>();
        }

        public HashSet<int> Members { get; private set; }
        public SetOriginType OriginType { get; set; }
        public SetType Type { get; set; }
    }
}
