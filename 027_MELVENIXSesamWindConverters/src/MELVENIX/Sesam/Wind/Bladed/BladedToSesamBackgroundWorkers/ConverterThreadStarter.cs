using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;

namespace MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers
{
    /// <summary>
    /// Converts the loads of one member end of a Bladed file to an interface file on a background
    /// thread and reports the messages through NotifyCompleteEvent when done.
    /// </summary>
    public class ConverterThreadStarter
    {
        public event Action<List<string>> NotifyCompleteEvent;

        public Task Start(BladedFile bladedFile, string interfaceFileName, Tuple<int, int> memberAndEnd, string bladedProjectFile)
        {
            return Task.Run(() =>
            {
                var messages = new List<string>();
                try
                {
                    string fileName = interfaceFileName;
                    messages.Add(bladedFile.ConvertLoads(memberAndEnd, ref fileName, bladedProjectFile)
                        ? $"Converted {bladedFile.BladedResultFile} to {fileName}."
                        : $"Error: member {memberAndEnd.Item1} end {memberAndEnd.Item2} cannot be found in {bladedFile.BladedResultFile}.");
                }
                catch (Exception e) when (e is IOException || e is InvalidDataException || e is ApplicationException)
                {
                    messages.Add($"Error converting {bladedFile.BladedResultFile}: {e.Message}");
                }

                NotifyCompleteEvent?.Invoke(messages);
            });
        }
    }
}
