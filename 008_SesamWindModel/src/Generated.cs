namespace SesamWindModel;

#pragma warning disable

/// <remarks/>
public enum AnalysisState
{
	/// <remarks />
	None = -1,

	/// <remarks />
	Created,

	/// <remarks />
	Pending,

	/// <remarks />
	[System.Xml.Serialization.XmlEnumAttribute("Executing")]
	Processing,

	/// <remarks />
	Suspended,

	/// <remarks />
	Completed,

	/// <remarks />
	Faulting,

	/// <remarks />
	Faulted,

	/// <remarks />
	Aborting,

	/// <remarks />
	Aborted,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum BuoyancyAndMarineGrowthType
{
	/// <remarks/>
	InstantaneousSurfaceElevation,

	/// <remarks/>
	CalmSea,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum CoupledAnalysisType
{
	/// <remarks/>
	Undefined,

	/// <remarks/>
	Bladed,

	/// <remarks/>
	Sima,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum StructureType
{
	/// <remarks/>
	[System.Xml.Serialization.XmlEnumAttribute("FixedOWT")]
	Fixed,

	/// <remarks/>
	[System.Xml.Serialization.XmlEnumAttribute("FloatingOWT")]
	Floating,

	/// <remarks/>
	Onshore,

	/// <remarks/>
	SemiSubmersible,

	/// <remarks/>
	TLP,

	/// <remarks/>
	SparMooredFpso,

	/// <remarks/>
	SparBuoy,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum WorkflowType
{
	/// <remarks/>
	Undefined,

	/// <remarks/>
	SuperelementSequential,

	/// <remarks/>
	IntegratedDirectResults,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
public enum WorkspaceType
{
	/// <remarks/>
	Default,

	/// <remarks/>
	FLS,

	/// <remarks/>
	ULS,
}
