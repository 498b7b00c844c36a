namespace MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign
{
    /// <summary>
    /// The colours of the design, as "#AARRGGBB" strings for properties that views bind to a
    /// Foreground or Background.
    /// </summary>
    public static class Colors
    {
        public const string Transparent = "#00FFFFFF";
        public const string Neutral60Color = "#FF6F7274";
        public const string OKColor = "#FF36842D";
        public const string ErrorColor = "#FFC4262E";
        public const string AlertErrorColor = "#FFF9D3D4";
        public const string StatusBackgroundColor = "#FFF2F2F2";
        public const string RedColor = "#FFC4262E";
        public const string LandGreenColor = "#FF3F9C35";
    }
}
