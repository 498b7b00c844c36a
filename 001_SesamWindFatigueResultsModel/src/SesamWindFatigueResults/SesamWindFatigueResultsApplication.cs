using System.Xml.Serialization;

namespace SesamWindFatigueResults
{
    /// <summary>
    /// One program that ran for the load case, with its version, start, end and the machine it ran on.
    /// </summary>
    public class SesamWindFatigueResultsApplication
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string StartDate { get; set; }

        public string StartTime { get; set; }

        public string EndDate { get; set; }

        public string EndTime { get; set; }

        public bool CloudRun { get; set; }

        public string NumberOfProcessors { get; set; }

        public string AvailableDiskSpaceInGB { get; set; }

        public string AvailableMemoryInGB { get; set; }

        public string MachineName { get; set; }

        public string Os { get; set; }

        public string MaxMemoryInKB { get; set; }

        public string MinDiskSpaceInGB { get; set; }

        public string Message { get; set; }
    }
}
