/*
 * Holds three theme colours as HTML hex strings and converts one to a Color on each call through
 * ColorTranslator.FromHtml.
 */
using System.Drawing;

namespace MeldeNix
{
    class ColourSpace
    {
        /// <summary>
        /// Each value is a "#RRGGBB" string that FromHtml parses.
        /// </summary>
        private static string backgroundColor = "#332940";
        private static string buttonColor = "#BB86FC";
        private static string titleColor = "#28152E";

        public static Color getBackgroundColor()
        {
            return ColorTranslator.FromHtml(backgroundColor);
        }
        public static Color getButtonColor()
        {
            return ColorTranslator.FromHtml(buttonColor);
        }
        public static Color getTitleColor()
        {
            return ColorTranslator.FromHtml(titleColor);
        }
    }
}
