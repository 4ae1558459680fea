using Xamarin.Forms;

namespace TruthOrDate.CustomViews
{
    class CustomEntry : Entry
    {
        public CustomEntry()
        {
            string closeFont = "OpenSans-Semibold", 
                   font = closeFont + ".ttf#" + closeFont;
            FontFamily = font;
        }
    }
}
