/*
 * Reads the water depth on a Concurrent worker. Run scans for the first line starting with DPTH,
 * parses it and raises NotifyCompleteEvent with the value, which is 0 when no such line exists or
 * reading fails.
 */
using System;
using System.Globalization;
using System.IO;

namespace OBBEBEX.Belvara.ValviVex.WajacInpReader
{
    public class GetDepth : BladedProjectFile.Concurrent
    {
        private readonly string wajacInp;

        public event NotifyComplete NotifyCompleteEvent;
        public delegate void NotifyComplete(double depth);

        public GetDepth(string wajacInp)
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
                        if (line != null && line.StartsWith("DPTH"))
                        {
                            // The value is the fixed-width field at columns 10 to 19. A line
                            // shorter than 20 characters, or a non-numeric field, throws, is
                            // logged together with the line, and gives 0.
                            line = line.Substring(10, 10);
                            return Convert.ToDouble(line, CultureInfo.InvariantCulture);
                        }
                    }


                }

                return 0;
            }
            catch (Exception exception)
            {
                Console.WriteLine("GetDepth Exception for this line " + line + ": " + CallStack.Remove(exception));
                return 0;
            }

        }



    }
}
