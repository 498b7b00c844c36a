using System;

namespace MELVENIX.Sesam.Results.Floating
{
    public static class CheckpointSideHelper
    {
        /// <summary>
        /// The side with that name, any case; None for an empty or unknown name.
        /// </summary>
        public static FatigueCheckPointSide GetFatigueCheckPointSideFromName(string name)
        {
            return Enum.TryParse(name?.Trim(), true, out FatigueCheckPointSide side) && Enum.IsDefined(side) ? side : FatigueCheckPointSide.None;
        }
    }
}
