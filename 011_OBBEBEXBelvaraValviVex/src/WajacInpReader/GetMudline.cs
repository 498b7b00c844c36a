/*
 * Reads the mudline position on a Concurrent worker. Run finds the first line starting with MUDP,
 * parses columns 10 to 19 as an invariant-culture number, and raises NotifyCompleteEvent with it.
 */
using System;
using System.Globalization;
using System.IO;

namespace OBBEBEX.Belvara.ValviVex.WajacInpReader
{
    public class GetMudline : BladedProjectFile.Concurrent
    {
        private readonly string wajacInp;

        public event NotifyComplete NotifyCompleteEvent;

        public delegate void NotifyComplete(double depth);

        public GetMudline(string wajacInp)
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
            try
            {
                using (var sr = new StreamReader(wajacInp))
                {

                    while (!sr.EndOfStream)
                    {
                        var line = sr.ReadLine();
                        if (line != null && line.StartsWith("MUDP"))
                        {
                            line = line.Substring(10, 10);
                            return Convert.ToDouble(line, CultureInfo.InvariantCulture);
                        }
                    }


                }

                // A missing MUDP line and any read or parse error both give 0, and here errors are
                // not logged.
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
