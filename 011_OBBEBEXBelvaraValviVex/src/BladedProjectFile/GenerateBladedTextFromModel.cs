/*
 * Builds the lines of a Bladed project file (support structure geometry, mass and an optional
 * foundation section) from a SuperElement, its FEM file path, environment data and marine growth
 * tables. Start runs the work on a background task. Seventeen extractor objects run in parallel,
 * and each hands its card's rows to a handler that stores them in a field; once all tasks finish,
 * the method writes header cards, the foundation section, the TGEOM and TMASS sections and, for
 * newer versions, an XML wrapper. Before the element counts are written, extra beams may be
 * appended to bridge gaps between pile tips and the structure, and every per-element list is
 * extended in step. The finished list, or an empty list on failure, is delivered through
 * NotifyCompleteEvent.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Sif.Decoder;
using OBBEBEX.Belvara.ValviVex.FemFileReader;
using OBBEBEX.Belvara.ValviVex.WajacInpReader;
using GALDALOR.Sesam.Commons.ElementModel;
using OBBEBEX.One.Geometry;
using StructureWithResults;
using static System.Convert;
using static System.Linq.Enumerable;
using static System.Math;
using static System.String;

#endregion

namespace OBBEBEX.Belvara.ValviVex.BladedProjectFile
{
    /// <summary>
    /// Each instance keeps its inputs read-only and fills the card fields during a run; the public
    /// list fields hold the extracted rows, including any rows appended for pile gaps.
    /// </summary>
    public class GenerateBladedTextFromModel
    {
        /// <summary>
        /// Filler rows for cards written one row per element with equal start and end values; the
        /// number of such rows follows _tdiam.Count.
        /// </summary>
        private const string MemberStartAndEndAreZero = "0 0";

        private const string MemberStartAndEndAreOne = "1 1";
        /// <summary>
        /// These two pairs are written as every row of TOWM and TOWPMI respectively.
        /// </summary>
        private const string MemberStartAndEndAreDummyValues = "4711 4711";
        private const string MemberStartAndEndDummy2 = "123649 123649";
        private readonly SuperElement superElement;
        private readonly StructureWithResults.StructureWithResults environmentData;

        /// <summary>
        /// Marine growth rows. Only Thickness is read directly here, averaged in GetTOWMGD; the
        /// whole list also goes to GetMarineGrowthFor together with memgrw.
        /// </summary>
        private readonly List<(double JacketElevation,double PileStickup,
            double PilingMudPenetration,double PileHeadElevation,
            double DeltaElevation,int Ljf,double Thickness)> mgrw;

        /// <summary>
        /// This class only checks this table for null and passes it on to GetMarineGrowthFor.
        /// </summary>
        private readonly List <(int TubularUsageNumber, int BeachStartL1,int BeachEndL2,
            int RockStartL1, int RockEndL2, int ConcreteUsageNumber )> memgrw;

        private readonly BladedVersion bladedVersion;
        /// <summary>
        /// Card rows filled by the extractor handlers. The per-element lists share one row order,
        /// so row k of _elstns, _tdiam, _tzornt, _wallthick, _towmgtList and of non-empty _flooded,
        /// _cdtowst and _cmtowst describes the same element. _material holds two entries per
        /// element, and _tclocal holds one row per node, indexed by the 1-based node numbers in
        /// _elstns.
        /// </summary>
        public List<string> _towmgtList;
        private List<string> _tclocal;
        public List<string> _elstns;
        public List<string> _wallthick;
        public List<string> _tdiam;
        public List<string> _cdtowst;
        public List<string> _cmtowst;
        public List<string> _tzornt;
        private List<string> _nomats;
        public List<string> _material;
        public List<string> _memberOffsets;
        private List<string> _boundaries;
        private List<string> _springs;
        private List<string> _founddofs;
        private List<List<string>> _stiffnessSprings;
        public List<string> _flooded;
        private List<string> _stpm;
        private List<string> _mtpm;
        /// <summary>
        /// Passed on to LJF.GetLjfData for the HINGES, BELFIX and BNTRCOS cards.
        /// </summary>
        private readonly string femFile;

        /// <summary>
        /// Raised once per run with the generated lines, on the background thread that did the
        /// work.
        /// </summary>
        public event NotifyComplete? NotifyCompleteEvent;

        /// <summary>
        /// Only stores the inputs; nothing is computed until Start.
        /// </summary>
        public GenerateBladedTextFromModel(string femFile, SuperElement superElement, StructureWithResults.StructureWithResults environmentData,
            List<(double JacketElevation,double PileStickup,
            double PilingMudPenetration,double PileHeadElevation,
            double DeltaElevation,int Ljf,double Thickness)> mgrw,
            List<(int TubularUsageNumber, int BeachStartL1,int BeachEndL2,
            int RockStartL1, int RockEndL2, int ConcreteUsageNumber )> memgrw, 
            BladedVersion bladedVersion)
        {
            this.femFile = femFile;
            this.superElement = superElement;
            this.environmentData = environmentData;
            this.mgrw = mgrw;
            this.memgrw = memgrw;
            this.bladedVersion = bladedVersion;
        }

        public void Start()
        {
            // The task is neither awaited nor returned, so callers learn of completion only
            // through NotifyCompleteEvent; exceptions in ParseSuperElement are caught there and
            // become an empty list.
            Task.Run(Run);
        }

        private void Run()
        {
            List<string> result = ParseSuperElement(femFile, superElement, environmentData, mgrw, memgrw);
            // With no subscriber attached, the result is dropped.
            NotifyCompleteEvent?.Invoke(result);
        }

        private List<string> ParseSuperElement(string femFile, SuperElement superElement, StructureWithResults.StructureWithResults environmentData,
            List<(double JacketElevation,double PileStickup,
            double PilingMudPenetration,double PileHeadElevation,
            double DeltaElevation,int Ljf,double Thickness)> mgrw,
            List<(int TubularUsageNumber, int BeachStartL1,int BeachEndL2,
            int RockStartL1, int RockEndL2, int ConcreteUsageNumber )> memgrw)
        {
            // An exception that no helper catches ends in the catch below, so the subscriber never
            // receives a partial file.
            try
            {
                List<string> result = new();
                List<Task> tasks = new();

                // Each extractor gets its handler attached before Start so its rows are not
                // missed; all seventeen tasks work on the same superElement concurrently.
                GetTCLOCAL getTCLOCAL = new(superElement);
                getTCLOCAL.NotifyCompleteEvent += GetTCLOCALOnNotifyCompleteEvent;
                tasks.Add(getTCLOCAL.Start());

                GetELSTNS getELSTNS = new(superElement);
                getELSTNS.NotifyCompleteEvent += GetELSTNOnNotifyCompleteEvent;
                tasks.Add(getELSTNS.Start());

                GetWALLTHICK getWALLTHICK = new(superElement);
                getWALLTHICK.NotifyCompleteEvent += GetWALLTHICKOnNotifyCompleteEvent;
                tasks.Add(getWALLTHICK.Start());

                GetTDIAM getTDIAM = new(superElement);
                getTDIAM.NotifyCompleteEvent += GetTDIAMOnNotifyCompleteEvent;
                tasks.Add(getTDIAM.Start());

                GetCDTOWST getCDTOWST = new(superElement);
                getCDTOWST.NotifyCompleteEvent += GetCDTOWSTOnNotifyCompleteEvent;
                tasks.Add(getCDTOWST.Start());

                GetCMTOWST getCMTOWST = new(superElement);

                getCMTOWST.NotifyCompleteEvent += GetCMTOWSTOnNotifyCompleteEvent;
                tasks.Add(getCMTOWST.Start());

                GetTZORNT getTZORNT = new(superElement);
                getTZORNT.NotifyCompleteEvent += GetTZORNTOnNotifyCompleteEvent;
                tasks.Add(getTZORNT.Start());

                GetNOMATS getNOMATS = new(superElement);
                getNOMATS.NotifyCompleteEvent += GetNOMATSOnNotifyCompleteEvent;
                tasks.Add(getNOMATS.Start());

                GetMATERIAL getMATERIAL = new(superElement);
                getMATERIAL.NotifyCompleteEvent += GetMATERIALOnNotifyCompleteEvent;
                tasks.Add(getMATERIAL.Start());

                GetMEMBEROFFSETS getMEMBEROFFSETS = new(superElement);
                getMEMBEROFFSETS.NotifyCompleteEvent += GetMEMBEROFFSETSOnNotifyCompleteEvent;
                tasks.Add(getMEMBEROFFSETS.Start());

                GetFOUNDS getFOUNDS = new(superElement);
                getFOUNDS.NotifyCompleteEvent += GetFOUNDSOnNotifyCompleteEvent;
                tasks.Add(getFOUNDS.Start());

                GetSPRINGS getSPRINGS = new(superElement);
                getSPRINGS.NotifyCompleteEvent += GetSPRINGSOnNotifyCompleteEvent;
                tasks.Add(getSPRINGS.Start());

                GetFOUNDDOFS getFOUNDDOFS = new(superElement);
                getFOUNDDOFS.NotifyCompleteEvent += GetFOUNDDOFSOnNotifyCompleteEvent;
                tasks.Add(getFOUNDDOFS.Start());


                GetFOUNDSTIFF getFOUNDSTIFF = new(superElement);
                getFOUNDSTIFF.NotifyCompleteEvent += GetFOUNDSTIFFSOnNotifyCompleteEvent;
                tasks.Add(getFOUNDSTIFF.Start());

                GetFLOODED getFLOODED = new(superElement);
                getFLOODED.NotifyCompleteEvent += GetFloodedOnNotifyCompleteEvent;
                tasks.Add(getFLOODED.Start());

                GetSTPM getSTPM = new(superElement);
                getSTPM.NotifyCompleteEvent += GetSTPMOnNotifyCompleteEvent;
                tasks.Add(getSTPM.Start());

                GetMTPM getMTPM = new(superElement);
                getMTPM.NotifyCompleteEvent += GetMTPMOnNotifyCompleteEvent;
                tasks.Add(getMTPM.Start());

                // The card fields are read only after this wait, so each handler must have stored
                // its list by the time its task completes. A faulted task makes WaitAll throw an
                // AggregateException, which reaches the catch below.
                Task.WaitAll(tasks.ToArray());

                string bladedVersionToString = @"4.7.0.0";
                if (bladedVersion == BladedVersion.V4_12_0_2)
                {
                    bladedVersionToString = @"4.12.0.2";
                }
                else if (bladedVersion >= BladedVersion.V4_13_0_2)
                {
                    bladedVersionToString = @"4.13.0.2";
                }


                if (bladedVersion >= BladedVersion.V4_12_0_2)
                {
                    result.Add(@"<?xml version=""1.0"" encoding=""ISO-8859-1"" ?>");
                    result.Add($@"<BladedProject ApplicationVersion=""{bladedVersionToString}"">");
                    result.Add(@"<DataModelVersion>0.9</DataModelVersion>");
                    result.Add(@"<BladedData dataFormat=""project"">");
                    result.Add(@"<![CDATA[");
                }

                result.Add($"VERSION\t{bladedVersionToString}");
                result.Add("MULTIBODY\t 1");
                result.Add("CALCULATION\t14");
                result.Add("OPTIONS\t145335");
                result.Add("PROJNAME\t");
                result.Add("DATE\t");
                result.Add("ENGINEER\t");
                result.Add("NOTES\t\"Converted from");
                result.Add("SESAM FEM FILE\"");
                result.Add("PASSWORD\t");
                result.Add("MSTART CONSTANTS");
                result.Add("RHO\t 1.225");
                result.Add("RHOW\t 1025");
                result.Add("VISCOS\t .0000182");
                result.Add("GRAVITY\t 9.81");
                result.Add("MEND");
                result.Add(string.Empty);
                // The FOUNDATION section is written only when the stiffness extractor produced at
                // least one definition, and it comes before TGEOM.
                if (_stiffnessSprings.Any())
                    AddFoundations(result);
                result.Add("MSTART TGEOM");

                result.Add($@"TMODEL	{3}");

                // Computed after the wait because its fallback needs _tdiam.Count, and before the
                // gap step so that step can copy a marine growth row for each new element.
                _towmgtList = GetMarineGrowth(superElement, environmentData, mgrw, memgrw);

                // In some cases we can track there is a gap between the pile tip and the structure above (lattice jackets)
                // If a gap exists, then we add a beam node to beam element.
                AddExtraElementsInGapBetweenPileTipAndStructure(_elstns, _tdiam, _tclocal);

                // Counts are taken after the gap step, so NTE includes the bridging beams; NTS is
                // the number of node rows in _tclocal.
                result.Add($"NTE\t{_elstns.Count}");
                result.Add($"NTS\t{_tclocal.Count}");

                if (_memberOffsets.Any() && bladedVersion >= BladedVersion.V4_12_0_2)
                    AddNewCardToList(result, "MEMBEROFFSETS", _memberOffsets);

                if (bladedVersion >= BladedVersion.V4_13_0_2)
                {
                    var ljfData = LJF.GetLjfData(femFile, superElement);
                    Dictionary<int, (int ljfStart, int ljfEnd)>? ljfDictionaryForHingesInnerAndNotInner = ljfData.startEnd;
                    List<string>? belFix = ljfData.belFix;
                    List<string>? bntrCos = ljfData.bntrCos;
                    if (ljfDictionaryForHingesInnerAndNotInner!=null && belFix!=null && bntrCos!= null)
                    {
                        // One HINGES row per element, looked up by 1-based element number;
                        // elements without an entry get 0 0. Example: if element 3 maps to (2, 5),
                        // the third row is 2 5. Only the first row carries the HINGES prefix.
                        for (int i = 0; i < _elstns.Count; i++)
                        {
                            string valueToInsert = string.Empty;
                            if (ljfDictionaryForHingesInnerAndNotInner.TryGetValue(i+1, out var ljfStartEnd))
                            {
                               valueToInsert = Format(CultureInfo.InvariantCulture, "{0} {1}", ljfStartEnd.ljfStart,ljfStartEnd.ljfEnd);

                            }
                            else
                            {
                               valueToInsert = Format(CultureInfo.InvariantCulture, "{0} {1}", 0,0);
                            }
                            if (i==0)
                                valueToInsert = "HINGES " + valueToInsert;
                            result.Add(valueToInsert);
                        }
                        // The count card comes first, then the rows, with the card name put in
                        // front of the first row; BNTRCOS below follows the same pattern. An empty
                        // list gives a count of 0 and no rows.
                        result.Add(Format(CultureInfo.InvariantCulture, "NBELFIX\t{0}", belFix.Count));

                        for (int i = 0; i < belFix.Count; i++)
                        {
                            string l = belFix[i];
                            if (i == 0)
                                l = "BELFIX " + l;
                            result.Add(l);
                        }
                        result.Add(Format(CultureInfo.InvariantCulture, "NBNTRCOS\t{0}", bntrCos.Count));

                        for (int i = 0; i < bntrCos.Count; i++)
                        {
                            string l = bntrCos[i];
                            if (i == 0)
                                l = "BNTRCOS " + l;
                            result.Add(l);
                        }
                    }

                }

                // NACS is the 1-based index of the node with the largest Z in _tclocal.
                result.Add(Format(CultureInfo.InvariantCulture, "NACS\t{0}", GetNodeWithHighestZ(_tclocal)));
                AddNewCardToList(result, @"TDIAM", _tdiam);
                // SEAL holds one flag per flooded row: a row whose first non-space character is 0
                // gives 1, and any other row gives 0. Example: flooded rows 0 0 and 1 1 give SEAL
                // 1 0.
                string sealLine = @"SEAL";
                foreach (string floodedLine in _flooded)
                    if (floodedLine.TrimStart(' ').StartsWith("0")) sealLine += @" 1";
                    else sealLine += @" 0";
                // Only add this if floodeds are used in model
                if (_flooded.Any())
                    result.Add(sealLine);
                AddNewCardToList(result, @"TOWMGT", _towmgtList);
                result.Add(Format(CultureInfo.InvariantCulture, "TDRAGC\t{0}", 0));
                result.Add(Format(CultureInfo.InvariantCulture, "OFFSHORE\t{0}", 1));

                if (environmentData!=null && environmentData.Environment !=null)
                {
                    // Depth is printed with at most three decimals in the invariant culture;
                    // without environment data, SEADEPTH and SEABEDHEIGHT both fall back to 0.
                    result.Add(Format(CultureInfo.InvariantCulture, "SEADEPTH\t{0:0.###}", environmentData.Environment.WaterDepth));
                    Console.WriteLine(@"SEADEPTH	{0}",environmentData.Environment.WaterDepth);
                }
                else
                {
                    result.Add(Format(@"SEADEPTH	{0}",0));
                }
                if (environmentData!=null && environmentData.Environment !=null)
                {
                    // If the mudlineZpostio is less than 0 (below water) than it is +, if it is above water it is -
                    double seabedHeight = -environmentData.Environment.MudlinieZPositon - environmentData.Environment.WaterDepth; 
                    // Example: a mudline Z of -40 with water depth 30 gives 40 - 30 = 10, and a
                    // mudline of -30 with depth 30 gives 0. A result such as -1e-9 is snapped to 0
                    // so the card never shows a negative zero.
                    seabedHeight = AvoidMinusSignInFrontOfZero(seabedHeight);
                    result.Add(Format(CultureInfo.InvariantCulture, "SEABEDHEIGHT\t{0:0.###}", seabedHeight));
                    Console.WriteLine(@"SEABEDHEIGHT	{0}", seabedHeight);
                }
                else
                {
                    result.Add(@$"SEABEDHEIGHT	{0}");
                }
                result.Add(Format(CultureInfo.InvariantCulture, "CDVECT\t{0}", 1));
                result.Add(Format(CultureInfo.InvariantCulture, "CMVECT\t{0}", 1));
                result.Add(Format(CultureInfo.InvariantCulture, @"CDTOW	{0}", 0.7));
                result.Add(Format(CultureInfo.InvariantCulture, @"CMTOW	{0}", 2));

                Console.WriteLine($@"_cdtowst.Count {_cdtowst.Count} == {_tdiam.Count} _tdiam.Count");

                // The extractor's CDTOWST rows are used only when there is exactly one per TDIAM
                // row. Otherwise every element gets 0 0, written as the card line plus
                // _tdiam.Count - 1 bare rows.
                if (_cdtowst.Count == _tdiam.Count)
                {
                    AddNewCardToList(result, "CDTOWST", _cdtowst);
                }
                else
                {
                    Console.WriteLine("546237562348756723495678926578236578942365789326582934654375784236784732857432890578932405783240");

                    result.Add(@$"CDTOWST	0 0");
                    for (int i = 1; i < _tdiam.Count; i++)
                    {
                        result.Add(MemberStartAndEndAreZero);
                    }

                }
                // CMTOWST follows the same rule, with 1 1 as the fallback pair.
                if (_cmtowst.Count == _tdiam.Count)
                {
                    AddNewCardToList(result, "CMTOWST", _cmtowst); 
                }
                else
                {
                    result.Add(Format(CultureInfo.InvariantCulture, "CMTOWST\t{0}", MemberStartAndEndAreOne));
                    for (int i = 1; i < _tdiam.Count; i++)
                    {
                        result.Add(MemberStartAndEndAreOne);
                    }
                }
                result.Add(Format(CultureInfo.InvariantCulture, "TFRAMOFF\t{0}", 0));
                AddNewCardToList(result, @"ELSTNS", _elstns);
                AddNewCardToList(result, @"TCLOCAL", _tclocal);
                AddNewCardToList(result, @"TZORNT", _tzornt);
                // All boundary entries go on one FOUNDS line after their count; when there are
                // none, a single foundation entry of 1 is written.
                if (_boundaries.Any())
                {
                    result.Add(Format(CultureInfo.InvariantCulture, "NFS\t{0}", _boundaries.Count));
                    string boundaries = "FOUNDS";
                    foreach (string b in _boundaries)
                        boundaries += $" {b}";
                    result.Add(boundaries);
                }
                else
                {
                    result.Add(Format(CultureInfo.InvariantCulture, "NFS\t{0}", 1));
                    result.Add(Format(CultureInfo.InvariantCulture, "FOUNDS\t{0}", 1));
                }
                result.Add(@$"AXISYM	{-1}");
                result.Add("MEND");
                result.Add(string.Empty);
                // In TMASS, TOWM, FLOODED, TOWPMI, TOWOFY and TOWOFZ are fixed pairs written one
                // row per TDIAM row, so their row counts match the geometry even after the gap
                // step.
                result.Add("MSTART TMASS");
                result.Add(Format(CultureInfo.InvariantCulture, "TOWM\t{0}", MemberStartAndEndAreDummyValues));
                for (int i = 1; i < _tdiam.Count; i++) result.Add(MemberStartAndEndAreDummyValues);
                result.Add("FLOODED	0 0");
                for (int i = 1; i < _tdiam.Count; i++) result.Add(MemberStartAndEndAreZero);
                AddNewCardToList(result, @"WALLTHICK", _wallthick);
                // MATERIAL is a single space-separated line holding both entries of every element.
                string materialLine = string.Empty;
                materialLine += "MATERIAL\t";
                AddToResultFromListInOneLineSpaceSeparated(_material, materialLine, result);
                // A count line followed by the material definition rows exactly as the extractor
                // produced them.
                result.Add(Format(CultureInfo.InvariantCulture, "NOMATS\t{0}", _nomats.Count));

                result.AddRange(_nomats);
                // TOWMGD defaults to 1025 without environment data; otherwise its value comes from
                // GetTOWMGD.
                if (environmentData == null || environmentData.Environment == null)
                    result.Add(Format(CultureInfo.InvariantCulture, "TOWMGD\t{0}", 1025));
                else
                    result.Add(Format(CultureInfo.InvariantCulture, "TOWMGD\t{0}", GetTOWMGD(environmentData.Environment.RHO, mgrw)));
                result.Add(Format(CultureInfo.InvariantCulture, "TOWPMI\t{0}", MemberStartAndEndDummy2));
                for (int i = 1; i < _tdiam.Count; i++) result.Add(MemberStartAndEndDummy2);
                result.Add("TOWOFY\t0 0");
                for (int i = 1; i < _tdiam.Count; i++) result.Add(MemberStartAndEndAreZero);
                result.Add("TOWOFZ\t0 0");
                for (int i = 1; i < _tdiam.Count; i++) result.Add(MemberStartAndEndAreZero);
                result.Add("FMASS\t0");
                result.Add("FOUNDI\t0");
                // NTPM counts the STPM entries, and STPM and MTPM appear only when there is at
                // least one. Example: STPM entries 5 and 9 with MTPM entries 1 and 2 give ' 5 9'
                // after the STPM tab and '1,2 ' after the MTPM tab.
                result.Add($"NTPM\t{_stpm.Count}");
                if (_stpm.Count >= 1)
                {
                    string stpmLine = string.Empty;
                    foreach(string stpmNodeNumber in _stpm)
                        stpmLine += $" {stpmNodeNumber}";
                    result.Add("STPM" + "\t" + stpmLine);

                    string mtpmLine = string.Empty;
                    foreach (string mtpmMaterialNo in _mtpm)
                        mtpmLine += mtpmMaterialNo + ",";
                    mtpmLine = mtpmLine.TrimEnd(',');
                    result.Add("MTPM" + "\t" + mtpmLine + " ");
                }

                result.Add("DAMPER\t0");
                result.Add("MASS\t0");
                result.Add("FREQ\t0");
                result.Add("DAMP\t0");
                result.Add("STATION\t0");
                result.Add("UNIDIREC\t0");
                result.Add("ANGLE\t0");
                result.Add("MEND");
                result.Add("");
                // Closing markers for the three sections, then the XML close under the same
                // version condition as the opening.
                result.Add("0TGEOM");
                result.Add("0TMASS");
                result.Add("0CONSTANTS");
                if (bladedVersion >= BladedVersion.V4_12_0_2)
                {
                    result.Add(@"]]>");
                    result.Add(@"</BladedData>");
                    result.Add(@"</BladedProject>");
                }
                return result;
            }
            catch (Exception e)
            {
                // The exception is logged through CallStack.Remove, and an empty list is returned,
                // so any failure here yields no lines at all.
                Console.WriteLine(@"Exception in:ParseSuperElement => " + CallStack.Remove(e));
                return new List<string>();
            }
        }

        /// <summary>
        /// Snaps values within 1e-6 of zero to exactly 0, which also turns a negative zero into
        /// positive zero, so formatted cards never show -0.
        /// </summary>
        private static double AvoidMinusSignInFrontOfZero(double number)
        {
            if (Abs(number) < 0.000001)
                number = 0;
            
            return number;
        }

        /// <summary>
        /// From each end node of every existing element, searches for another node that meets the
        /// distance rule of GetNodesThatAreIn100ThDiameterFromEachOther, and appends a beam between
        /// the two nodes. The element count is fixed before the loop, so appended beams are not
        /// scanned again.
        /// </summary>
        public void AddExtraElementsInGapBetweenPileTipAndStructure(List<string> elstnList,
            List<string> tdiamList, List<string> tclocalList)
        {
            // Any exception ends the whole scan without a message; rows already appended stay in
            // the lists.
            try
            {
                int numberOfElements = elstnList.Count;
                for (int pileTopElement = 1; pileTopElement <= numberOfElements; pileTopElement++)
                {
                    for (int pileTopElementNode = 0; pileTopElementNode <= 1; pileTopElementNode++)
                    {
                        Tuple<int, int>? elementAndNodeThatAreClose =
                            GetNodesThatAreIn100ThDiameterFromEachOther(elstnList, tdiamList,
                                tclocalList, new Tuple<int, int>(pileTopElement, pileTopElementNode));
                        // Requiring the first node number to be larger than the second means a
                        // pair found from both sides is added in one direction only. The two
                        // Contains checks skip pairs that already exist as an element in either
                        // order. Example: nodes 12 and 7 found close give element 12 7, while (7,
                        // 12) found from node 7 is ignored.
                        if (elementAndNodeThatAreClose != null && elementAndNodeThatAreClose.Item1 > elementAndNodeThatAreClose.Item2)
                        {
                            if (!elstnList.Contains($"{elementAndNodeThatAreClose.Item1} {elementAndNodeThatAreClose.Item2}"))
                            {
                                if (!elstnList.Contains($"{elementAndNodeThatAreClose.Item2} {elementAndNodeThatAreClose.Item1}"))
                                {                               
                                    Console.WriteLine($"Adding beam in pile gap from node {elementAndNodeThatAreClose.Item1} {elementAndNodeThatAreClose.Item2}");
                                    // The new element copies every per-element property of the
                                    // element it was found from, which keeps all lists aligned.
                                    // Optional lists are extended only when they are in use, and
                                    // _material gets both entries of that element.
                                    _elstns.Add($"{elementAndNodeThatAreClose.Item1} {elementAndNodeThatAreClose.Item2}");
                                    _tdiam.Add(tdiamList[pileTopElement - 1]);
                                    _tzornt.Add(_tzornt[pileTopElement - 1]);
                                    _wallthick.Add(_wallthick[pileTopElement - 1]);
                                    if (_flooded.Any())
                                        _flooded.Add(_flooded[pileTopElement - 1]);
                                    if (_cdtowst.Any())
                                        _cdtowst.Add(_cdtowst[pileTopElement - 1]);
                                    if (_cmtowst.Any())
                                        _cmtowst.Add(_cmtowst[pileTopElement - 1]);
                                    _material.Add(_material[(pileTopElement - 1) * 2]);
                                    _material.Add(_material[(pileTopElement - 1) * 2 + 1]);
                                    _towmgtList.Add(_towmgtList[pileTopElement - 1]);
                                    // The bridging beam gets all-zero offsets.
                                    if (_memberOffsets.Any())
                                        _memberOffsets.Add($"0 0 0 0 0 0");
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignore because this code can sometimes fail
            }
        }

        /// <summary>
        /// Returns a tuple:
        /// item1 the chosen node of the pile top element
        /// item2 the first other node lying close to it
        /// </summary>
        public static Tuple<int, int>? GetNodesThatAreIn100ThDiameterFromEachOther(List<string> elstnList,
            List<string> tdiamList, List<string> tclocalList, Tuple<int, int> pileTopElementAndNode)
        {
            // Element rows hold two space-separated node numbers, and Item2 of the argument picks
            // one of them (0 or 1) as the search origin; the diameter is the first token of the
            // element's TDIAM row. The result pairs the origin with the lowest-numbered node,
            // other than the element's own two nodes, within diameter / 95 of it. Example: a
            // diameter of 1.9 gives a radius of 0.02. No match, or any parse or index failure,
            // returns null.
            try
            {
                string line = elstnList[pileTopElementAndNode.Item1 - 1];
                int nodeNumber = Convert.ToInt32(line.Split(' ')[pileTopElementAndNode.Item2].Trim(), CultureInfo.InvariantCulture);
                int nodeOne = Convert.ToInt32(line.Split(' ')[0].Trim(), CultureInfo.InvariantCulture);
                int nodeTwo = Convert.ToInt32(line.Split(' ')[1].Trim(), CultureInfo.InvariantCulture);
                Point3D nodeOnePoint = LineToPoint(tclocalList[nodeNumber - 1]);
                double diameter = Convert.ToDouble(tdiamList[pileTopElementAndNode.Item1 - 1].Split(' ').First().Trim(), CultureInfo.InvariantCulture);
                for (int i = 1; i <= tclocalList.Count; i++)
                {
                    Point3D nodeTwoPoint = LineToPoint(tclocalList[i - 1]);
                    if (i != nodeOne && i != nodeTwo)
                    {
                        if ((nodeTwoPoint-nodeOnePoint).Length <= (diameter / 95))
                        {
                            return new Tuple<int, int>(nodeNumber, i);
                        }
                    }
                }
            }
            catch
            {
                // ignored because this function was not mission critical
            }
            return null;
        }

        /// <summary>
        /// Parses the first three space-separated tokens as X, Y and Z in the invariant culture; on
        /// failure the input is logged and the parameterless Point3D is returned instead.
        /// </summary>
        private static Point3D LineToPoint(string coordinates)
        {
            try
            {
                return new
                (Convert.ToDouble(coordinates.Split(' ')[0].Trim(), CultureInfo.InvariantCulture),
                Convert.ToDouble(coordinates.Split(' ')[1].Trim(), CultureInfo.InvariantCulture),
                Convert.ToDouble(coordinates.Split(' ')[2].Trim(), CultureInfo.InvariantCulture));
            }
            catch
            {
                Console.WriteLine("Failed with this input: "+coordinates);
            }
            return new Point3D();
        }

        /// <summary>
        /// Marine growth density: rho, replaced by 1025 when it is zero or negative, times one plus
        /// the mean growth thickness. Example: rho 1025 with thicknesses 0.1 and 0.3 gives 1025 *
        /// 1.2 = 1230. An empty list returns 0.0, and an exception such as a null list returns rho.
        /// </summary>
        private static double GetTOWMGD(double rho, List<(double JacketElevation, double PileStickup, double PilingMudPenetration, double PileHeadElevation, double DeltaElevation, int Ljf, double Thickness)> mgrw)
        {
            try
            {
                if (rho <= 0)
                    rho = 1025;
                if (mgrw.Count==0)
                {
                    return 0.0;
                }
                return rho * (1 + mgrw.Select(x => x.Thickness).Sum() / mgrw.Count);
            }
            catch
            {
                return rho;
            }
        }

        /// <summary>
        /// Produces the TOWMGT rows. When either table is null, environment data is missing or mgrw
        /// is empty, it returns one 0 0 row per TDIAM row. Otherwise it writes one row per beam
        /// whose section type is exactly PipeSection, in superElement.Beams order, from the start
        /// and end values that GetMarineGrowthFor.TwoNodedBeam returns.
        /// </summary>
        private List<string> GetMarineGrowth(SuperElement superElement,
            StructureWithResults.StructureWithResults environment, List<(double JacketElevation, double PileStickup, double PilingMudPenetration, double PileHeadElevation, double DeltaElevation, int Ljf, double Thickness)> mgrw,
            List<(int TubularUsageNumber, int BeachStartL1, int BeachEndL2, int RockStartL1, int RockEndL2, int ConcreteUsageNumber)> memgrw)
        {
            try
            {
                List<string> marineGrowth = new();
                if (mgrw == null ||
                memgrw == null ||
                    environment?.Environment == null ||
                    !mgrw.Any())

                {
                    for(int i = 0; i < _tdiam.Count; i++)
                        marineGrowth.Add($"0 0");
                    return marineGrowth;
                }

                GetMarineGrowthFor marineGrowthUtilityFunc = new(mgrw, memgrw);

                foreach (Beam pileBeam in superElement.Beams.Where(x => x.Section.GetType() == typeof(PipeSection)))

                {
                    Point3D[] nodesInPile = pileBeam.GetPoints(superElement);
                    Tuple<double, double> staAndEnd;

                    // Heights are passed relative to the mudline, as the Z of the first and last
                    // points minus MudlinieZPositon. Example: a point at Z -20 above a mudline at
                    // -30 is passed as 10.
                    staAndEnd = marineGrowthUtilityFunc.TwoNodedBeam(pileBeam.ElementNumber,
                        nodesInPile.First().Z - environment.Environment.MudlinieZPositon, nodesInPile.Last().Z - environment.Environment.MudlinieZPositon);
                    
                    // Both values pass through Helper.GetDoubleInBladedFormat and are printed with
                    // five decimals in the invariant culture.
                    marineGrowth.Add(Format(CultureInfo.InvariantCulture,
                        "{0:0.00000} {1:0.00000}", Helper.GetDoubleInBladedFormat(staAndEnd.Item1), Helper.GetDoubleInBladedFormat(staAndEnd.Item2)));
                    
                }
                return marineGrowth;
            }
            catch (Exception e)
            {
                // The empty list makes AddNewCardToList write no TOWMGT card.
                Console.WriteLine(@"Exception in:GetMarineGrowth => " + CallStack.Remove(e));
                return new List<string>();

            }
        }

        /// <summary>
        /// Writes the FOUNDATION section. It lists one definition name per stiffness matrix, a
        /// FOUNDNODES line mapping each spring entry to a definition, and one DOF line per entry of
        /// _founddofs, followed by the stiffness and mass blocks.
        /// </summary>
        private void AddFoundations(List<string> result)
        {
            result.Add("MSTART FOUNDATION");
            result.Add("FOUNDTYPE 4");
            result.Add("ISSYMMETRIC	-1");
            result.Add("INTERPTYPE 2");
            
            _ = _springs.Where(x => x != "0").ToList();

            result.Add(Format(CultureInfo.InvariantCulture, "NUMDEFINITIONS {0}", _stiffnessSprings.Count));
            for (int i = 1; i <= _stiffnessSprings.Count; i++)
            {
                result.Add(Format(CultureInfo.InvariantCulture, "Found{0}",i));
            }
            result.Add(Format(CultureInfo.InvariantCulture, "NUMFOUNDNODES\t{0}", _springs.Count));
            
                       
            // Spring entries of 0 stay 0, and every other entry gets the next definition number in
            // order. Example: springs 0, 7, 0, 9 give FOUNDNODES 0 1 0 2 with a trailing space.
            string line = string.Empty;
            line += $"FOUNDNODES ";
            int z = 0;
            foreach (var number in _springs)
            {
                if (number == "0")
                {
                    line += Format(CultureInfo.InvariantCulture, "{0} ", 0);
                }
                else
                {    
                    line += Format(CultureInfo.InvariantCulture, "{0} ", ++z);
                }
            }
            result.Add(line);

            // The first DOF line is FOUNDDOF and later ones are FOUND02DOF, FOUND03DOF and so on.
            // An empty _founddofs makes First() throw, and the catch in ParseSuperElement then
            // returns an empty result.
            result.Add(Format(CultureInfo.InvariantCulture, "FOUNDDOF {0}", _founddofs.First()));
            if (_founddofs.Count >= 2)
            {
                for (int i = 1; i < _founddofs.Count; i++)
                {
                    string towrite = Format(CultureInfo.InvariantCulture, @"FOUND{0:00}DOF {1}", i + 1, _founddofs[i]);
                    Console.WriteLine(towrite);
                    result.Add(towrite);
                }
            }

            // Without stiffness data, a 6 by 6 stiffness block of ones and a zero mass block are
            // written. When there are at least two boundaries, numbered extra blocks follow for 2
            // up to the spring count.
            if (!_stiffnessSprings.Any())
            {
                result.Add($"FOUNDSTIFF {1} {1} {1} {1} {1} {1}");
                result.Add($"{1} {1} {1} {1} {1} {1}");
                result.Add($"{1} {1} {1} {1} {1} {1}");
                result.Add($"{1} {1} {1} {1} {1} {1}");
                result.Add($"{1} {1} {1} {1} {1} {1}");
                result.Add($"{1} {1} {1} {1} {1} {1}");
                if (_boundaries.Count >= 2)
                {
                    for (int i = 2; i <= _springs.Count; i++)
                    {
                        result.Add(Format("FOUND{6:00}STIFF {0} {1} {2} {3} {4} {5}",1,1,1,1,1,1,i));
                        result.Add($"{1} {1} {1} {1} {1} {1}");
                        result.Add($"{1} {1} {1} {1} {1} {1}");
                        result.Add($"{1} {1} {1} {1} {1} {1}");
                        result.Add($"{1} {1} {1} {1} {1} {1}");
                        result.Add($"{1} {1} {1} {1} {1} {1}");
                    }
                }
                result.Add($"FOUNDMASS {0} {0} {0} {0} {0} {0}");
                result.Add($"{0} {0} {0} {0} {0} {0}");
                result.Add($"{0} {0} {0} {0} {0} {0}");
                result.Add($"{0} {0} {0} {0} {0} {0}");
                result.Add($"{0} {0} {0} {0} {0} {0}");
                result.Add($"{0} {0} {0} {0} {0} {0}");

                if (_boundaries.Count >= 2)
                {
                    for (int i = 2; i <= _springs.Count; i++)
                    {
                        result.Add(Format("FOUND{6:00}MASS {0} {1} {2} {3} {4} {5}",0,0,0,0,0,0,i));
                        result.Add($"{0} {0} {0} {0} {0} {0}");
                        result.Add($"{0} {0} {0} {0} {0} {0}");
                        result.Add($"{0} {0} {0} {0} {0} {0}");
                        result.Add($"{0} {0} {0} {0} {0} {0}");
                        result.Add($"{0} {0} {0} {0} {0} {0}");
                    }
                }
            }
            else
            {
                // The first row of each stiffness definition carries the card name: FOUNDSTIFF for
                // the first definition, then FOUND02STIFF and onward. Its other rows are copied
                // unchanged. Each definition then gets a zero mass block with the same number of
                // rows, named the same way.
                for (int i = 0; i < _stiffnessSprings.Count; i++)
                {
                    var thisSpring = _stiffnessSprings[i];
                    if (i==0)
                        result.Add(Format(CultureInfo.InvariantCulture,"FOUNDSTIFF {0}", thisSpring[0]));
                    else
                        result.Add(Format(CultureInfo.InvariantCulture,"FOUND{1:00}STIFF {0}", thisSpring[0], i + 1));
                    for (int j = 1; j < thisSpring.Count; j++)
                    {
                        result.Add(thisSpring[j]);
                    }
                }
                for (int i = 0; i < _stiffnessSprings.Count; i++)
                {
                    var thisSpring = _stiffnessSprings[i];
                    if (i==0)
                        result.Add($"FOUNDMASS {0} {0} {0} {0} {0} {0}");
                    else
                        result.Add(Format("FOUND{6:00}MASS {0} {1} {2} {3} {4} {5}", 0, 0, 0, 0, 0, 0, i + 1));
                    for (int j = 1; j < thisSpring.Count; j++)
                    {
                        result.Add($"{0} {0} {0} {0} {0} {0}");
                    }
                }
            }
            
            result.Add("MEND");
            result.Add(string.Empty);
        }

        /// <summary>
        /// Reads the third token of each node row as Z and returns the 1-based index of the first
        /// node with the greatest Z. Example: Z values 10, 85, 85 give 2. An empty list returns 1,
        /// and a parse failure returns the best index found before it.
        /// </summary>
        private static int GetNodeWithHighestZ(IEnumerable<string> tclocal)
        {
            int highestPoint = 1;
            try
            {
                double highestZ = double.MinValue;
                int i = 1;
                foreach (string point in tclocal.Select(point => point.Split(' ')[2]))
                {
                    if (Convert.ToDouble(point, CultureInfo.InvariantCulture) > highestZ)
                    {
                        highestZ = Convert.ToDouble(point, CultureInfo.InvariantCulture);
                        highestPoint = i;
                    }
                    i++;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Nacelle Nodefinder has Exception: " + CallStack.Remove(e));
            }
            return highestPoint;
        }

        /// <summary>
        /// Appends every item, each followed by a space, to the given prefix and adds the result as
        /// one line. Example: items 3 and 4 after the MATERIAL prefix give '3 4 ' after the tab.
        /// The caller's string variable is left unchanged.
        /// </summary>
        private void AddToResultFromListInOneLineSpaceSeparated(List<string> listOfItems, string materialLine, ICollection<string> result)
        {
            try
            {
                Console.WriteLine(@"Writing to {0}", materialLine);
                foreach (string material in listOfItems)
                {
                    materialLine += material;
                    materialLine += " ";
                }

                result.Add(materialLine);
            }
            catch (Exception e)
            {
                Console.WriteLine($@"Exception in:{nameof(AddToResultFromListInOneLineSpaceSeparated)} {materialLine ?? "null"} => " + CallStack.Remove(e));
            }
        }

        /// <summary>
        /// Writes a card whose first row is the card name, a tab and list[0], followed by the
        /// remaining rows unchanged. A null or empty list throws inside the try, so the card is
        /// only logged and nothing is added.
        /// </summary>
        private void AddNewCardToList(ICollection<string> result, string cardName, IReadOnlyList<string>? list)
        {
            try
            {
                Console.WriteLine(@"Creating Card: {0}, count: {1}", cardName, list.Count);

                result.Add(Format(CultureInfo.InvariantCulture, "{0}\t{1}", cardName, list[0]));

                for (int i = 1; i < list.Count; i++)
                {
                    result.Add(list[i]);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Creating Card: " + cardName + " has Exception: " + CallStack.Remove(e));
            }
        }

        /// <summary>
        /// These handlers only store the list an extractor hands back, with no locking;
        /// ParseSuperElement reads the fields after Task.WaitAll.
        /// </summary>
        private void GetTCLOCALOnNotifyCompleteEvent(List<string> tclocal)
        {
            _tclocal = tclocal;
        }

        private void GetELSTNOnNotifyCompleteEvent(List<string> elstns)
        {
            _elstns = elstns;
        }

        private void GetWALLTHICKOnNotifyCompleteEvent(List<string> wallthick)
        {
            _wallthick = wallthick;
        }

        private void GetTDIAMOnNotifyCompleteEvent(List<string> tdiam)
        {
            _tdiam = tdiam;
        }

        private void GetCDTOWSTOnNotifyCompleteEvent(List<string> cdtowst)
        {
            _cdtowst = cdtowst;
        }

        private void GetCMTOWSTOnNotifyCompleteEvent(List<string> cmtowst)
        {
            _cmtowst = cmtowst;
        }

        private void GetTZORNTOnNotifyCompleteEvent(List<string> tzornt)
        {
            _tzornt = tzornt;
        }

        private void GetNOMATSOnNotifyCompleteEvent(List<string> nomats)
        {
            _nomats = nomats;
        }

        private void GetMATERIALOnNotifyCompleteEvent(List<string> material)
        {
            _material = material;
        }

        private void GetMEMBEROFFSETSOnNotifyCompleteEvent(List<string> memberOffsets)
        {
             _memberOffsets = memberOffsets;
        }

        /// <summary>
        /// FOUNDS rows are kept in _boundaries.
        /// </summary>
        private void GetFOUNDSOnNotifyCompleteEvent(List<string> founds)
        {
            _boundaries = founds;
        }

        private void GetSPRINGSOnNotifyCompleteEvent(List<string> springs)
        {
            _springs = springs;
        }

        private void GetFOUNDDOFSOnNotifyCompleteEvent(List<string> founds)
        {
            _founddofs = founds;
        }

        /// <summary>
        /// Holds one inner list per foundation definition. AddFoundations puts the card name in
        /// front of its first row and uses its row count for the matching mass block.
        /// </summary>
        private void GetFOUNDSTIFFSOnNotifyCompleteEvent(List<List<string>> stiffnesses)
        {
            _stiffnessSprings = stiffnesses;
        }

        private void GetFloodedOnNotifyCompleteEvent(List<string> floods)
        {
            _flooded = floods;
        }

        private void GetSTPMOnNotifyCompleteEvent(List<string> stpm)
        {
            _stpm = stpm;
        }
        private void GetMTPMOnNotifyCompleteEvent(List<string> mtpm)
        {
            _mtpm = mtpm;
        }

        /// <summary>
        /// Carries the complete list of generated lines, which is empty when generation failed.
        /// </summary>
        public delegate void NotifyComplete(List<string> elstnsList);
    }
}
