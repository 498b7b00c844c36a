using System;
using System.Collections.Generic;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile
{
    /// <summary>
    /// Sets the analysis commands of an S-file in place: DYNA (1 = dynamic analysis), TIME (calculation
    /// time axis), RAMP (1, ramp-up time, ramping type) and STEQ (1 = start from static equilibrium).
    /// A missing S-file is left missing.
    /// </summary>
    public static class SFileHelper
    {
        private const string Dynamic = "DYNA";
        private const string RampUp = "RAMP";
        private const string StaticEquilibrium = "STEQ";

        public static void ModifySfileForDynamicAnalyses(string sFilePath)
        {
            SetCommand(sFilePath, Dynamic, $"{Dynamic,-8}1");
        }

        /// <summary>
        /// Sets DYNA on or off and the calculation time from start to the simulation length with the output step.
        /// </summary>
        public static void ModifySfileForDynamicAnalyses(string sFilePath, bool dynamicAnalysis, double start, double timeIncrement, double simulationLength)
        {
            SetCommand(sFilePath, Dynamic, $"{Dynamic,-8}{(dynamicAnalysis ? 1 : 0)}");
            SetCommand(sFilePath, TimeSpecificationExtractor.CommandName(TimeCommandType.Calculation),
                       SFileWriter.TimeLine(TimeCommandType.Calculation, TimeSpecification.Create(start, timeIncrement, simulationLength)));
        }

        public static void ModifySfileForRampUpTime(string sFilePath, bool includeRampUp, double rampUpTime, int rampingType)
        {
            if (includeRampUp)
            {
                SetCommand(sFilePath, RampUp, $"{RampUp,-8}1 {SFileWriter.Number(rampUpTime)} {rampingType}");
            }
            else
            {
                RemoveCommand(sFilePath, RampUp);
            }
        }

        public static void ModifySFileForStaticEquilibrium(string sFilePath, bool useStaticEquilibrium)
        {
            if (useStaticEquilibrium)
            {
                SetCommand(sFilePath, StaticEquilibrium, $"{StaticEquilibrium,-8}1");
            }
            else
            {
                RemoveCommand(sFilePath, StaticEquilibrium);
            }
        }

        public static void ModifySfileToNeitherRampUpNorStaticEquilibrium(string sFilePath)
        {
            RemoveCommand(sFilePath, RampUp);
            RemoveCommand(sFilePath, StaticEquilibrium);
        }

        public static void DeleteSFile(string sFilePath)
        {
            FileUtils.DeleteFileIfExists(sFilePath);
        }

        /// <summary>
        /// Replaces the first line of the command and drops its other lines; appends it when missing.
        /// </summary>
        private static void SetCommand(string sFilePath, string command, string line)
        {
            if (string.IsNullOrEmpty(sFilePath) || !System.IO.File.Exists(sFilePath))
            {
                return;
            }

            List<string> lines = System.IO.File.ReadAllLines(sFilePath).ToList();
            int index = lines.FindIndex(l => SFileReader.IsCommand(l, command));
            if (index < 0)
            {
                lines.Add(line);
            }
            else
            {
                lines[index] = line;
                lines = lines.Where((l, i) => i <= index || !SFileReader.IsCommand(l, command)).ToList();
            }

            System.IO.File.WriteAllLines(sFilePath, lines);
        }

        private static void RemoveCommand(string sFilePath, string command)
        {
            if (string.IsNullOrEmpty(sFilePath) || !System.IO.File.Exists(sFilePath))
            {
                return;
            }

            string[] lines = System.IO.File.ReadAllLines(sFilePath);
            string[] kept = lines.Where(l => !SFileReader.IsCommand(l, command)).ToArray();
            if (kept.Length != lines.Length)
            {
                System.IO.File.WriteAllLines(sFilePath, kept);
            }
        }
    }
}
