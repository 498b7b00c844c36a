/*
 * Collects every MEMGRW record of the file as a tuple of six integers and passes the list to
 * NotifyCompleteEvent when Run finishes. Fields sit at fixed widths: three of ten characters at
 * columns 10, 20 and 30, then three of five at columns 40, 45 and 50. A record therefore needs at
 * least 55 characters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace OBBEBEX.Belvara.ValviVex.WajacInpReader
{
    public class GetMEMGRW : BladedProjectFile.Concurrent
    {
        private readonly string wajacInp;

        public event NotifyComplete NotifyCompleteEvent;
        public delegate void NotifyComplete(List<(int MemNr, int MemoNr, int MemInc,
            int Ninc1, int Ninc2, int Imem)> memgrw);

        public GetMEMGRW(string wajacInp)
        {
            this.wajacInp = wajacInp;
        }

        protected override void Run()
        {

            var projectInfo = ReadFromFile();
            NotifyCompleteEvent?.Invoke(projectInfo);
        }

        private List<(int MemNr, int MemoNr, int MemInc, int Ninc1, int Ninc2, int Imem)> ReadFromFile()
        {
            // Declared before the try so that both the normal path and the outer catch can return
            // whatever was collected.
            var memgrw = new List<(int MemNr, int MemoNr, int MemInc, int Ninc1, int Ninc2, int Imem)>();
            var line = string.Empty;
            try
            {
                using (var sr = new StreamReader(wajacInp))
                {

                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // A line that cannot be read is logged and skipped, and the rows after it
                        // are still read.
                        if (line != null && line.StartsWith("MEMGRW"))
                        try
                        {
                            // Fields are cut by position, not split on spaces, so neighbouring
                            // values need not be separated. A line too short for any Substring
                            // throws and is skipped.
                            var memNrString = line.Substring(10, 10);

                            var memONrString = line.Substring(20, 10);

                            var memIncString = line.Substring(30, 10);

                            var nInc1String = line.Substring(40, 5);

                            var nInc2String = line.Substring(45, 5);

                            var imemString = line.Substring(50, 5);

                            // TrimEnd drops trailing dots, so "      12." parses as 12 while
                            // "12.0" still throws, and integer parsing accepts the surrounding
                            // spaces. The element names here differ from the declared ones, but
                            // only position counts, so the order must match the declaration.
                            memgrw.Add(
                                    (memNr: Convert.ToInt32(memNrString.TrimEnd('.'), CultureInfo.InvariantCulture),
                                        memoNr: Convert.ToInt32(memONrString.TrimEnd('.'), CultureInfo.InvariantCulture),
                                        memInc: Convert.ToInt32(memIncString.TrimEnd('.'), CultureInfo.InvariantCulture),
                                        ninc1: Convert.ToInt32(nInc1String.TrimEnd('.'), CultureInfo.InvariantCulture),
                                        ninc2: Convert.ToInt32(nInc2String.TrimEnd('.'), CultureInfo.InvariantCulture),
                                        imem: Convert.ToInt32(imemString.TrimEnd('.'), CultureInfo.InvariantCulture))
                                );
                        }
                        catch (Exception exception)
                        {
                            Console.WriteLine("GetMEMGRW Exception for this line " + line + ": " + CallStack.Remove(exception));
                        }
                    }
                }

                // If the file cannot be read, the rows parsed so far are returned.
                return memgrw;
            }
            catch (Exception exception)
            {
                Console.WriteLine("GetDepth Exception for this line " + line + ": " + CallStack.Remove(exception));
                return memgrw;
            }
        }
    }
}
