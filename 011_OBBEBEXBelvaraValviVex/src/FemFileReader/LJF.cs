/*
 * Reads a FEM file with the SIF result reader and extracts three kinds of cards for the Bladed
 * model. GelRef1 cards become a map from beam number to (nj, kaselb). BelFix and BnTrCos cards
 * become space-separated strings. GetLjfData filters the cards of the first superelement read
 * through GetCardsWithName, so both methods share the rule that "no match" is null, not empty. Any
 * exception makes the whole result three nulls, while a null file or an empty read gives three
 * empty collections.
 */
using MELVENIX.Sesam.Sif.Decoder;
using MELVENIX.Sesam.SifApi.Core;
using OBBEBEX.Belvara.ValviVex.BladedProjectFile;
using GALDALOR.Sesam.Commons.ElementModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBEBEX.Belvara.ValviVex.FemFileReader
{
    public static class LJF
    {
        /// <summary>
        /// superElement is consulted only to find each GelRef1 beam's section by element number.
        /// That lookup is what lets pipe-section beams be excluded.
        /// </summary>
        public static (Dictionary<int, (int nj, int kaselb)> startEnd, List<string> belFix, List<string> bntrCos) GetLjfData(string femFile, SuperElement superElement)
        {
            Dictionary<int, (int nj, int kaselb)> gelRefBeamNoListAndValues = new();
            List<string> belFixListString = new();
            List<string> bnTrCosListString = new();

            try
            {
                List<ISifData> sifDataInformations = null;
                // With a null femFile, sifDataInformations stays null and the method returns the
                // three empty collections created above rather than nulls.
                if (femFile != null)
                {
                    // Get info from FEM file
                    var superElements = new ResultFileReader(femFile).Read(false, false);
                    if (superElements != null && superElements.Any())
                    {
                        // Only the first superelement returned by the reader is used; any further
                        // ones are ignored.
                        sifDataInformations = superElements.FirstOrDefault().ToList();
                    }
                }

                if (sifDataInformations != null)
                {
                    // Get all the beams taking joint forces into account
                    List<ISifData> gelRefCards = GetCardsWithName(sifDataInformations, "GELREF1 ");
                    // GetCardsWithName returns null when nothing matches, so each card kind needs
                    // this null check instead of relying on an empty loop.
                    if (gelRefCards != null)
                    {
                        foreach (ISifData sifData in gelRefCards)
                        {
                            // Fields 12 and 13 are read below, so cards with fewer than 14 fields
                            // are skipped rather than indexed out of range.
                            if (sifData.Data.Length >= 14)
                            {
                                var beamNumber = Convert.ToInt32(sifData[0]);
                                var beam = superElement.Beams.FirstOrDefault(x => x.ElementNumber == beamNumber);
                                // If no beam has this number, beam?.Section.GetType() evaluates to
                                // null, which is not PipeSection, so the card is still kept.
                                if (beam?.Section.GetType() != typeof(PipeSection))
                                {
                                    // For example, a card with field 8 = 2 and field 9 = -1 is
                                    // kept, while one with field 9 = 0 or field 8 = 0 is dropped.
                                    if (Convert.ToInt32(sifData[8]) > 0 && Convert.ToInt32(sifData[9]) == -1)
                                    {
                                        // Only cards with "NKAS > 0" and "NJ"(NLS) ==-1(beam #) are relevant for the Bladed model
                                        int nj = Convert.ToInt32(sifData[12]);
                                        int kaselb = Convert.ToInt32(sifData[13]);
                                        // Dictionary.Add throws on a repeated beam number, and the
                                        // catch below then turns the entire result into nulls.
                                        gelRefBeamNoListAndValues.Add(beamNumber, (nj, kaselb));
                                    }
                                }
                            }
                        }
                    }

                    // Get beam coefficients controlling partial restraint of the joint forces
                    List<ISifData> belFixCards = GetCardsWithName(sifDataInformations, "BELFIX  ");
                    if (belFixCards != null)
                    {
                        foreach (ISifData sifData in belFixCards)
                        {
                            // Fields 0 to 2 are written as integers, field 3 is skipped, and
                            // fields 4 to 9 go through the Bladed number conversion and then the
                            // string formatter. A card starting 12, 1, 2 thus yields "12 1 2 "
                            // followed by six formatted numbers.
                            belFixListString.Add(
                                $"{Convert.ToInt32(sifData[0])} " +
                                $"{Convert.ToInt32(sifData[1])} " +
                                $"{Convert.ToInt32(sifData[2])} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[4]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[5]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[6]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[7]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[8]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[9]))}"
                                );
                        }
                    }

                    // Get correction values for the stress recovery calculation
                    List<ISifData> bnTrCosCards = GetCardsWithName(sifDataInformations, "BNTRCOS ");
                    if (bnTrCosCards != null)
                    {
                        foreach (ISifData sifData in bnTrCosCards)
                        {
                            // Field 0 is written as an integer and fields 1 to 9 as formatted
                            // numbers, all joined by single spaces.
                            bnTrCosListString.Add(
                                $"{Convert.ToInt32(sifData[0])} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[1]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[2]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[3]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[4]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[5]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[6]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[7]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[8]))} " +
                                $"{Helper.DoubleInSinFormatString(Helper.GetDoubleInBladedFormat(sifData[9]))}"
                                );
                        }
                    }
                }
                return (gelRefBeamNoListAndValues, belFixListString, bnTrCosListString);
            }
            catch (Exception)
            {
                // Callers must treat a null tuple member as a read or conversion failure, distinct
                // from an empty collection meaning no matching cards.
                return (null, null, null);
            }
        }

        public static List<ISifData> GetCardsWithName(List<ISifData> cardsList, string cardName)
        {
            if (cardsList != null && cardsList.Any())
            {
                // Matching is by substring, so the card names passed in carry trailing spaces that
                // must appear in the identifier too.
                var cardsFound = cardsList.Where(c => c.Ident.Contains(cardName)).ToList();
                if (cardsFound.Any())
                {
                    return cardsFound;
                }
            }
            return null;
        }
    }
}
