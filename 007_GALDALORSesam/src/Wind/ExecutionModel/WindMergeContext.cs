/*
 * Holds wind merge settings for a load case: a file prefix, node numbers and a FEM file number.
 * SesamWindLoadcase.WindDataFilePrefix reads FilePrefix, giving null when it is empty.
 */
using GALDALOR.Sesam.ExecutionModel;
using System;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

public class WindMergeContext : SesamWindExecutableContext
{
    public string FilePrefix { get; set; }

    public int IdOfNodeWhereWindForcesShallBeApplied { get; set; }

    public int InterfaceNodeExternalNodeNumber { get; set; }

    public int InterfaceNodeInternalNodeNumber { get; set; }

    [Obsolete("Use Model.ProjectSettings")]
    public double TimeIncrement { get; set; }

    public int FemFileNumber { get; set; }
}
