/*
 * Declares a reader contract whose single method yields a SectionModel.
 */
namespace GALDALOR.Sesam.Commons.ElementModel
{
	public interface IPLNReader
	{
		SectionModel ReadSectionModel();
	}
}
