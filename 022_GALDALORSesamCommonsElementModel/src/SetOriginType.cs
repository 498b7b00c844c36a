/*
 * Lists the geometric kinds a set can originate from, with Undefined as zero.
 */
namespace GALDALOR.Sesam.Commons.ElementModel
{
	public enum SetOriginType
	{
		Undefined = 0,

		Point = 1,

		Line = 2,

		Surface = 3,

		Body = 4
	}
}
