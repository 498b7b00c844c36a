/*
 * Collects the MGRW records of the file as tuples of six doubles and one integer and passes the
 * list to NotifyCompleteEvent at the end of Run. Each record is parsed from fixed columns, echoed
 * to the console, and dropped when its last field equals -1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace OBBEBEX.Belvara.ValviVex.WajacInpReader
{
    public class GetMGRW : BladedProjectFile.Concurrent
    {
        private readonly string wajacInp;

        public event NotifyComplete NotifyCompleteEvent;
        public delegate void NotifyComplete(List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> mgrw);

        public GetMGRW(string wajacInp)
        {
            this.wajacInp = wajacInp;
        }



        protected override void Run()
        {

            var projectInfo = ReadFromFile();
            NotifyCompleteEvent?.Invoke(projectInfo);
        }

        private List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)> ReadFromFile()
        {
            var projectInfo = new List<(double z1, double z2, double hmgrw, double hrough, double opt, int imem, double grwf)>();
            string line = string.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(wajacInp))
                {

                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        // A line that cannot be read is logged and skipped, and the rows after it
                        // are still read.
                        if (line != null && line.StartsWith("MGRW"))
                        try
                        {
                            // Five fields of ten characters at columns 10 to 59 and one of five at
                            // columns 60 to 64. Each is trimmed of spaces and trailing dots, so "
                            // -20." becomes "-20".
                            string zone1NodeString = line.Substring(10, 10).Trim().TrimEnd('.');
                            string zone2NodeString = line.Substring(20, 10).Trim().TrimEnd('.');
                            string hmgrwString = line.Substring(30, 10).Trim().TrimEnd('.');
                            string hroughString = line.Substring(40, 10).Trim().TrimEnd('.');
                            string optString = line.Substring(50, 10).Trim().TrimEnd('.');
                            string imemString = line.Substring(60, 5).Trim().TrimEnd('.');
                            // The last field runs to the end of the line, up to 10 characters,
                            // because lines may be shorter than 75 characters. A line shorter than
                            // 65 characters throws and is skipped.
                            int lengthOfGrwfString = line.Length-65 > 10 ? 10 : line.Length - 65;
                            string grwfString = line.Substring(65, lengthOfGrwfString).Trim().TrimEnd('.');
                            // Every parsed record is echoed before the -1 check, including the
                            // ones skipped afterwards.
                            Console.WriteLine($"z1 = [{zone1NodeString}], z2 = [{zone2NodeString}], hmgrw = [{hmgrwString}], hrough = [{hroughString}], opt = [{optString}], imem = [{imemString}], length = [{lengthOfGrwfString}], grwf = [{grwfString}]");
                            if (Math.Abs(Convert.ToDouble(grwfString,CultureInfo.InvariantCulture) +1)<0.0001) continue;

                            // The -1 check runs first, so the other fields of a skipped record are
                            // never converted and cannot raise an error.
                            projectInfo.Add((
                                    z1: Convert.ToDouble(zone1NodeString, CultureInfo.InvariantCulture),
                                    z2: Convert.ToDouble(zone2NodeString, CultureInfo.InvariantCulture),
                                    hmgrw: Convert.ToDouble(hmgrwString, CultureInfo.InvariantCulture),
                                    hrough: Convert.ToDouble(hroughString, CultureInfo.InvariantCulture),
                                    opt: Convert.ToDouble(optString, CultureInfo.InvariantCulture),
                                    imem: Convert.ToInt32(imemString.TrimEnd('.'), CultureInfo.InvariantCulture),
                                    grwf: Convert.ToDouble(grwfString, CultureInfo.InvariantCulture))
                                );
                        }
                        catch (Exception exception)
                        {
                            Console.WriteLine("GetMGRW Exception for this line " + line + ": " + CallStack.Remove(exception));
                        }
                    }
                }

                // If the file cannot be read, the rows gathered so far are returned.
                return projectInfo;
            }
            catch (Exception exception)
            {
                Console.WriteLine("GetDepth Exception for this line " + line + ": " + CallStack.Remove(exception));
                return projectInfo;
            }
        }
    }
}
