/*
 * Reads the value that Converter stores as RHO, on a Concurrent worker. Run finds the first line
 * starting with CONS, parses the field at columns 30 to 39, and raises NotifyCompleteEvent with
 * it.
 */
using System;
using System.Globalization;
using System.IO;

namespace OBBEBEX.Belvara.ValviVex.WajacInpReader
{
    public class GetRHO : BladedProjectFile.Concurrent
    {
        private readonly string wajacInp;

        public event NotifyComplete NotifyCompleteEvent;

        public delegate void NotifyComplete(double depth);

        public GetRHO(string wajacInp)
        {
            this.wajacInp = wajacInp;
        }



        protected override void Run()
        {
            var projectInfo = ReadFromFile();
            NotifyCompleteEvent?.Invoke(projectInfo);
        }

        private double ReadFromFile()
        {
            var line = string.Empty;
            try
            {
                using (var sr = new StreamReader(wajacInp))
                {

                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line != null && line.StartsWith("CONS"))
                        {
                            // Only the fourth ten-character field of the line is read, and the
                            // first CONS line decides the value even if more follow.
                            line = line.Substring(30, 10);
                            return Convert.ToDouble(line, CultureInfo.InvariantCulture);
                        }
                    }


                }

                // With no CONS line, or on any read or parse error, the result is 1025 rather than
                // 0. A missing entry therefore never yields 0.
                return 1025;
            }
            catch (Exception exception)
            {
                Console.WriteLine("GetRHO Exception for this line " + line + ": " + CallStack.Remove(exception));
                return 1025;
            }

        }



    }
}
