namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Specifies the role of the concept.
	/// </summary>
	public enum ConceptRole
	{
		/// <summary>The role of the concept has not been defined in the SESAM model.</summary>
		Undefined = 0,
		/// <summary>The concept is a stub in a SPLASIM model.</summary>
		Stub = 1,
		/// <summary>The concept has a can role in a joint.</summary>
		Can = 2,
		/// <summary>The concept has a cone role in a joint.</summary>
		Cone = 3,
		/// <summary>The concept is a MidSection in a SPLASIM model.</summary>
		MidSection = 4,
		/// <summary>The concept is a Chord in a SPLASIM model.</summary>
		Chord = 5,
		/// <summary>The concept is a Brace in a SPLASIM model.</summary>
		Brace = 6,
		/// <summary>The concept is an MainPile in a SPLASIM model.</summary>
		MainPile = 7,
		/// <summary>The concept is an InnerPile in a SPLASIM model.</summary>
		InnerPile = 8,
		/// <summary>The concept is a ConductorPile in a SPLASIM model.</summary>
		ConductorPile = 9,
		/// <summary>The concept is a member in a pile group.</summary>
		PileGroup = 10,
	}       
}
