/*
 * Appends the seismic cards built by the base class to an existing loads file in place: its cards
 * are read, the new ones are added after them, and the whole list is written back to the same
 * path.
 */
using System.Collections.Generic;
using System.IO;
using GALDALOR.Sesam.Commons.IO;
using MELVENIX.Sesam.Wind.Common;

namespace MELVENIX.Sesam.Wind.NewDataMerger.Seismic
{
    /// <summary>
    /// Adds the seismic cards to the loads file of the load case (LFileToUpdate).
    /// </summary>
    public class SeismicMerger : SeismicOperatorBase
    {
        public SeismicMerger(SeismicDataConfiguration configuration) : base(configuration)
        {
        }

        protected override string Write(List<SifCard> seismicCards)
        {
            // A null, empty or missing path fails here, and Execute returns this message as an
            // unsuccessful result.
            if (string.IsNullOrEmpty(Configuration.LFileToUpdate) || !File.Exists(Configuration.LFileToUpdate))
            {
                throw new WindDataException($"The loads file \"{Configuration.LFileToUpdate}\" does not exist.");
            }

            List<SifCard> cards = LoadsFile.ReadCards(Configuration.LFileToUpdate);
            cards.AddRange(seismicCards);
            LoadsFile.Write(Configuration.LFileToUpdate, cards);
            return $"Seismic data merged into {Path.GetFileName(Configuration.LFileToUpdate)}";
        }
    }
}
