/*
 * Enumerations whose values cross the native boundary as plain numbers, for example Welded as 2.
 */
using Reflection.Marshalling.Core;

namespace GALDALOR.MoFa.Sections
{
 public enum FabricationMethod
 {
		Unknown = 0,
		Rolled = 1,
		Welded = 2,
 }
}
namespace GALDALOR.MoFa.Sections
{
 public enum GeneralPropertiesAlgorithm
 {
		Computed = 0,
		Library = 1,
		Manual = 2,
 }
}
namespace GALDALOR.MoFa.Sections
{
 public enum WebOrientation
 {
		Positive = 0,
		Negative = 1,
 }
}
