using System.Collections.Generic;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Wind
{
    /// <summary>
    /// Adds the wind or interface data to the Wajac loads without interpolation: line k of a node
    /// becomes load case k, whatever its time.
    /// </summary>
    public class StaticLoadsMerger : WindOperatorBase
    {
        public StaticLoadsMerger(WindOperatorConfiguration configuration) : base(configuration)
        {
        }

        protected override string Merge()
        {
            var cards = new List<SifCard>();
            foreach (KeyValuePair<int, List<double[]>> node in ReadWindData().OrderBy(n => n.Key))
            {
                for (int i = 0; i < node.Value.Count; i++)
                {
                    cards.Add(LoadsFile.CreateNodalCard(CardIdent, i + 1, node.Key, node.Value[i].Skip(1).ToArray()));
                }
            }

            return WriteMergedLoadsFile(cards.OrderBy(c => c[0]));
        }
    }
}
