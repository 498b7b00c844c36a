/*
 * Provides an embedded Gantari font from a WPF pack URI and puts it into the application resources
 * under a fixed key. The font is loaded lazily once and then cached.
 */
using System.Windows;
using System.Windows.Media;
using MELVENIX.Sesam.Wind.Logger;

namespace SesamWindManager.Helpers
{
    public static class FontHelper
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(typeof(FontHelper));
        private static FontFamily gantariFont;
    
        private const string defaultFontFamily = "DefaultOneDesignFont";
        private const string fallBackFont = "Arial";
    
        public static FontFamily GantariFont
        {
            get
            {
                // The null-coalescing assignment builds the font on the first read only. Later
                // reads return the cached instance.
                gantariFont ??= LoadGantariFont();
                return gantariFont;
            }
        }

        private static FontFamily LoadGantariFont()
        {
            var fontResourceUri = "pack://application:,,,/SesamWindManager;component/Resources/Gantari-VariableFont_wght.ttf#Gantari";
            return new FontFamily(fontResourceUri);
        }
    
        public static void RegisterFonts()
        {
            try
            {
                // If the resource key is not already defined, registration is skipped and no font
                // is set.
                if (!Application.Current.Resources.Contains(defaultFontFamily))
                {
                    return;
                }
                Application.Current.Resources[defaultFontFamily] = GantariFont;
                Log.Info("Default font registered successfully.");
            }
            catch (System.Exception ex)
            {
                // On any exception the same key is set to Arial instead.
                Application.Current.Resources[defaultFontFamily] = new FontFamily(fallBackFont);
                Log.Error("Failed to load embedded font. Falling back to Arial.", ex);
            }
        }
    }
}
