using System;

namespace MELVENIX.Sesam.Wind.Helpers.Windows
{
    /// <summary>
    /// Keeps a stored window placement usable on the current screen.
    /// </summary>
    public static class WindowPosition
    {
        public static class TopLeftHeightWidth
        {
            /// <summary>
            /// Size used when no usable size has been stored (first start, or a zero size).
            /// </summary>
            public const double DefaultMainWindowHeight = 800;
            public const double DefaultMainWindowWidth = 1200;

            /// <summary>
            /// Moves the top edge so that the window lies inside the screen height. A window
            /// higher than the screen is placed at the top.
            /// </summary>
            public static double SnapMainWindowTopValueInsideWindow(double top, double height, double screenHeight)
            {
                return SnapInside(top, GetMainWindowHeightValue(height, screenHeight), screenHeight);
            }

            /// <summary>
            /// Moves the left edge so that the window lies inside the screen width. A window wider
            /// than the screen is placed at the left.
            /// </summary>
            public static double SnapMainWindowLeftValueInsideWindow(double left, double screenWidth, double width)
            {
                return SnapInside(left, GetMainWindowWidthValue(width, screenWidth), screenWidth);
            }

            /// <summary>
            /// The stored height, or the default when none is stored, never more than the screen
            /// height.
            /// </summary>
            public static double GetMainWindowHeightValue(double height, double screenHeight)
            {
                return GetSize(height, DefaultMainWindowHeight, screenHeight);
            }

            /// <summary>
            /// The stored width, or the default when none is stored, never more than the screen
            /// width.
            /// </summary>
            public static double GetMainWindowWidthValue(double width, double screenWidth)
            {
                return GetSize(width, DefaultMainWindowWidth, screenWidth);
            }

            private static double GetSize(double size, double defaultSize, double screenSize)
            {
                if (double.IsNaN(size) || size <= 0)
                {
                    size = defaultSize;
                }

                return screenSize > 0 ? Math.Min(size, screenSize) : size;
            }

            private static double SnapInside(double position, double size, double screenSize)
            {
                if (double.IsNaN(position) || position < 0)
                {
                    return 0;
                }

                if (position + size > screenSize)
                {
                    return Math.Max(0, screenSize - size);
                }

                return position;
            }
        }
    }
}
