/*
 * Holds four filename problem flags; Ok is true only when none of them is set.
 */
namespace SesamWindManager.Validation
{
	public class StructureFileNameChecks
	{
		public bool DoesNotExist { get; set; }
		public bool ContainsSpaces { get; set; }
		public bool DoesNotEndWithCorrectSuffix { get; set; }
		public bool DoesNotHaveMatchingSuperelementNumber { get; set; }

		public bool Ok => !DoesNotExist && !ContainsSpaces && !DoesNotEndWithCorrectSuffix && !DoesNotHaveMatchingSuperelementNumber;
	}
}
