/*
 * Text entry whose constructor sets the OpenSans-Semibold font on every platform.
 */
using Xamarin.Forms;

namespace TruthOrDate.CustomViews
{
    class CustomEntry : Entry
    {
        public CustomEntry()
        {
            // Yields "OpenSans-Semibold.ttf#OpenSans-Semibold", the font file name, then the font
            // name.
            string fontName = "OpenSans-Semibold", 
                   font = fontName + ".ttf#" + fontName;
            FontFamily = font;
        }
    }
}
