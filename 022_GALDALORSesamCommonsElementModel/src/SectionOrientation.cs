namespace GALDALOR.Sesam.Commons.ElementModel
{
	/// <summary>
	/// Specifies the orientation of a section cut.
	/// </summary>
	public enum SectionOrientation
	{
		/// <summary>
		/// No orientation required.
		/// </summary>
		None = 0,

		/// <summary>
		/// The section cut is a partial waterline on the port side of a symmetric body.
		/// </summary>
		PartiallyWetPortSide = 1,


		/// <summary>
		/// The section cut is a partial waterline on the starboard side of a symmetric body.
		/// </summary>
		PartiallyWetStarboardSide = -1,


		/// <summary>
		/// The section cut is a partial waterline on the port side of a symmetric body, above the metacentre.
		/// </summary>
		PartiallyWetPortSideNotContributingToWaterline = 10,


		/// <summary>
		/// The section cut is a partial waterline on the starboard side of a symmetric body, above the metacentre.
		/// </summary>
		PartiallyWetStarboardSideNotContributingToWaterline = -10,

		/// <summary>
		/// The section cut corresponds to a dry body.
		/// </summary>
		TotallyDry = 2,

		/// <summary>
		/// The section cut corresponds to a submerged body.
		/// </summary>
		TotallySubmerged = 0
	}

}
