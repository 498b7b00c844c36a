using GALDALOR.Sesam.Commons.IO;

namespace MELVENIX.Sesam.SifApi.Core
{
    /// <summary>
    /// A card read by <see cref="SifReader"/>, seen as <see cref="ISifData"/>.
    /// </summary>
    public class SifData : ISifData
    {
        public SifData(SifCard card)
        {
            Card = card;
        }

        /// <summary>
        /// The card as read, to be written back with <see cref="SifWriter"/>.
        /// </summary>
        public SifCard Card { get; }

        public string Ident => Card.Ident.PadRight(8);

        public double[] Data => Card.Data;

        public double this[int index] => Card[index];
    }
}
