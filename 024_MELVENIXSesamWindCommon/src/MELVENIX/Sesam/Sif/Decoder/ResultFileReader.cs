using System.Collections.Generic;
using System.IO;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.SifApi.Core;

namespace MELVENIX.Sesam.Sif.Decoder
{
    /// <summary>
    /// Reads a formatted SIF file (FEM, SIN) into its superelements, each a list of cards. A new
    /// superelement starts at each IDENT card; cards before the first IDENT go with the first one.
    /// </summary>
    public class ResultFileReader
    {
        private readonly string fileName;

        public ResultFileReader(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Result cards are those whose ident starts with R (RVNODDIS, RDIELCOR, ...), text cards
        /// DATE and those starting with T; each kind is left out unless asked for.
        /// </summary>
        public List<List<ISifData>> Read(bool readResultCards, bool readTextCards)
        {
            var superElements = new List<List<ISifData>>();
            List<ISifData> current = null;
            using (var reader = new SifReader(File.OpenRead(fileName)))
            {
                SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    if (card.Ident == "IEND")
                    {
                        continue;
                    }

                    if (current == null || card.Ident == "IDENT" && current.Count > 0)
                    {
                        current = new List<ISifData>();
                        superElements.Add(current);
                    }

                    if (!readResultCards && card.Ident.StartsWith("R"))
                    {
                        continue;
                    }

                    if (!readTextCards && card is SifTextCard)
                    {
                        continue;
                    }

                    current.Add(new SifData(card));
                }
            }

            return superElements;
        }
    }
}
