/*
 * Distinguishes node sets from element sets; no member has the value zero.
 */
namespace GALDALOR.Sesam.Commons.ElementModel
{
	public enum SetType
	{
		NodeSet = 1,
		ElementSet = 2
	}
}
