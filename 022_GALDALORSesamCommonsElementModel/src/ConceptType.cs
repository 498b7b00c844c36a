namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Specifies the type of the concept.
	/// </summary>
	public enum ConceptType
	{
		/// <summary>The type of the concept has not been defined in the SESAM model.</summary>
		Undefined = 0,
		/// <summary>The concept is a joint concept in a SPLASIM model.</summary>
		Joint = 1,
		/// <summary>The concept is a segment concept in a SPLASIM model.</summary>
		Segment = 2,
		/// <summary>The concept is a member concept in a SPLASIM model.</summary>
		Member = 3,
		/// <summary>The concept is a pile joint concept in a SPLASIM model.</summary>
		PileJoint = 4,
		/// <summary>The concept is a pile segment concept in a SPLASIM model.</summary>
		PileSegment = 5,
		/// <summary>The concept is a pile concept in a SPLASIM model.</summary>
		Pile = 6,
		/// <summary>The concept is a segmented beam concept in a SPLASIM model.</summary>
		SegmentedBeam = 7,
	}
}
