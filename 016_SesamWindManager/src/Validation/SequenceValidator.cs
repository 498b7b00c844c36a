/*
 * Tells whether a sequence of integers has no duplicates and forms an unbroken run. For example,
 * {3,5,4} passes, while {1,1,2} and {1,3} fail.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace SesamWindManager.Validation
{
	public class SequenceValidator
	{
		public static bool IsValidSequence(IEnumerable<int> inputSequence)
		{
			int[] inputArray = inputSequence.ToArray();
			ImmutableSortedSet<int> inputSet = ImmutableSortedSet.CreateRange(inputArray);
			// A duplicate shrinks the set below the array length. Distinct values are consecutive
			// only when Min plus Count minus one equals Max.
			return inputSet.Count == inputArray.Length && inputSet.Min + (inputSet.Count - 1) == inputSet.Max;
		}
	}
}
