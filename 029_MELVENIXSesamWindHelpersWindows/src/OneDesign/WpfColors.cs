using System.Windows.Media;

namespace MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign
{
    /// <summary>
    /// The design colours as frozen brushes, for view models that expose a Brush.
    /// </summary>
    public static class WpfColors
    {
        public static readonly Brush RedBrush = CreateBrush(Colors.RedColor);
        public static readonly Brush LandGreenBrush = CreateBrush(Colors.LandGreenColor);

        private static Brush CreateBrush(string color)
        {
            var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            brush.Freeze();
            return brush;
        }
    }
}
