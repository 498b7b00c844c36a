/*
 * Builds a text model from the FEM file and writes it to the output file, optionally taking water
 * depth, mudline, RHO and the two growth tables from a WAJAC.INP file in the same folder. The
 * readers and the text generator report their results through completion events, and the handlers
 * store those results in static fields, so all Converter instances share them. The constructor
 * clears part of that state through SetUp. Convert then loads the model, reads the environment,
 * deletes the old output, and generates and writes the text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GALDALOR.Sesam.Commons.ElementModel;
using GALDALOR.Sesam.Commons.IO.NET;
using OBBEBEX.Belvara.ValviVex.BladedProjectFile;
using OBBEBEX.Belvara.ValviVex.WajacInpReader;
using StructureWithResults;

namespace OBBEBEX.Belvara.ValviVex.FemToBladed
{
    public class Converter
    {
        private readonly string femFile;
        private readonly string bladedFile;
        private readonly BladedVersion bladedVersion;

        /// <summary>
        /// Static results from the reader and generator events. _mgrw and _memgrw stay null when no
        /// WAJAC.INP is read, and are then passed on to the generator as null.
        /// </summary>
        private static bool _mgrwReturned;
        private static List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> _mgrw;
        private static bool _memgrwReturned;
        private static List<(int memNr, int memoNr, int memNinc, int ninc1, int ninc2, int imem)> _memgrw;
        private static double _depth;
        private static double _rho;
        private static double _mudline;
        private static List<string> _allLines;

        private static void MgrwOnNotifyCompleteEvent(List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw)
        {
            _mgrwReturned = true;
            _mgrw = mgrw;
        }
        /// <summary>
        /// Same name as the handler above. The compiler picks this overload for GetMEMGRW's event
        /// and the other for GetMGRW's, because each list element type matches only one delegate.
        /// </summary>
        private static void MgrwOnNotifyCompleteEvent(List<(int MemNr, int MemoNr, int MemInc, int Ninc1, int Ninc2, int Imem)> memgrw)
        {
            _memgrwReturned = true;
            _memgrw = memgrw;
        }

        private static void DepthOnNotifyCompleteEvent(double depth)
        {
            _depth = depth;
        }

        private static void RHOOnNotifyCompleteEvent(double rho)
        {
            _rho = rho;
        }

        private static void MudlineOnNotifyCompleteEvent(double mudline)
        {
            _mudline = mudline;
        }

        private static void GenerateBladedTextFromModelOnNotifyCompleteEvent(List<string> allLines)
        {
            _allLines = allLines;
        }

        /// <summary>
        /// SetUp clears lines and growth tables left by an earlier conversion. Depth, RHO and
        /// mudline are reset only when a WAJAC.INP file is read.
        /// </summary>
        public Converter(string femFile, string bladedFile = null, BladedVersion bladedVersion = BladedVersion.V4_7_0_0)
        {
            this.femFile = femFile;
            this.bladedFile = bladedFile;
            this.bladedVersion = bladedVersion;
            SetUp();
        }

        public static string GetWajacInpFile(string femFile)
        {
            var femDir = Path.GetDirectoryName(femFile);
            // GetDirectoryName gives null for a null or root path, which yields an empty string
            // that File.Exists treats as missing. For "models/jacket.FEM" the result is
            // "models/WAJAC.INP".
            return femDir != null ? Path.Combine(femDir, "WAJAC.INP") : string.Empty;
        }

        public void Convert(bool shallUseWajacInp = true)
        {
            var sifReader = new SuperElementProvider(femFile);
            var fileParser = SuperElementModel.Load(sifReader);
            var model = fileParser.TopLevelSuperElement;

            var environment = new StructureWithResults.StructureWithResults();
            // Without a WAJAC.INP the environment keeps its default values and no growth tables
            // are loaded.
            if (shallUseWajacInp)
            {
                var wajacInpFile = GetWajacInpFile(femFile);
                if (File.Exists(wajacInpFile))
                {
                    environment = GetEnvironmentData(wajacInpFile);
                }
            }
            if (bladedFile != null)
            {
                // The old output is removed before generation, so if generation fails or returns
                // nothing, no output file is left.
                File.Delete(bladedFile);
            }
            ConvertToBladedProjectFile(model, environment);
        }

        private void ConvertToBladedProjectFile(SuperElement model, StructureWithResults.StructureWithResults environment)
        {
            try
            {
                var bladedTextList = ConvertToBladed(model, environment);
                // An empty list means ConvertToBladed caught an exception or the generator
                // returned no lines; nothing is written in either case.
                if (bladedTextList.Count == 0)
                {
                    Console.WriteLine("Error in reading the model.");
                    return;
                }
                Writer.ToFile(bladedFile, bladedTextList);
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception in:ConvertToBladedProjectFile => " + CallStack.Remove(exception));
            }
        }

        private List<string> ConvertToBladed(SuperElement model, StructureWithResults.StructureWithResults environment)
        {
            try
            {
                var allLines = new GenerateBladedTextFromModel(femFile, model, environment, _mgrw, _memgrw, bladedVersion);
                allLines.NotifyCompleteEvent += GenerateBladedTextFromModelOnNotifyCompleteEvent;
                allLines.Start();

                // Start returns without waiting. The thread polls once a second, printing a colon
                // each time, until the completion handler stores the lines. _allLines must have
                // been cleared by SetUp, or an earlier result would be returned at once.
                while (_allLines == null)
                {

                    System.Threading.Thread.Sleep(1000);
                    Console.Write(':');
                }

                return _allLines;
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception in:ConvertToBladed => " + CallStack.Remove(exception));
            }

            return new List<string>();
        }

        private static void SetUp()
        {
            _memgrwReturned = false;
            _mgrwReturned = false;
            _mgrw = null;
            _memgrw = null;
            _allLines = null;
        }

        private static StructureWithResults.StructureWithResults GetEnvironmentData(string wajacInpFile)
        {
            var threads = new List<Task>();

            // Each field is reset before its reader starts, so a value from an earlier file does
            // not survive. The five readers run concurrently on the same file.
            _memgrwReturned = false;
            var getMemgrw = new GetMEMGRW(wajacInpFile);
            getMemgrw.NotifyCompleteEvent += MgrwOnNotifyCompleteEvent;
            threads.Add(getMemgrw.Start());

            _mgrwReturned = false;
            var getMgrw = new GetMGRW(wajacInpFile);
            getMgrw.NotifyCompleteEvent += MgrwOnNotifyCompleteEvent;
            threads.Add(getMgrw.Start());

            _depth = 0;
            var getDepth = new GetDepth(wajacInpFile);
            getDepth.NotifyCompleteEvent += DepthOnNotifyCompleteEvent;
            threads.Add(getDepth.Start());

            _rho = 0;
            var getRho = new GetRHO(wajacInpFile);
            getRho.NotifyCompleteEvent += RHOOnNotifyCompleteEvent;
            threads.Add(getRho.Start());

            _mudline = 0;
            var getMudline = new GetMudline(wajacInpFile);
            getMudline.NotifyCompleteEvent += MudlineOnNotifyCompleteEvent;
            threads.Add(getMudline.Start());


            // Blocks until all five tasks finish, and only then are the static fields copied into
            // the result.
            Task.WaitAll(threads.ToArray());

            return new StructureWithResults.StructureWithResults
            {
                Environment = new StructureWithResultsEnvironment()
                {
                    WaterDepth = _depth,
                    MudlinieZPositon = _mudline,
                    RHO = _rho
                }
            };
        }
    }
}
