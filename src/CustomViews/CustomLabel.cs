/*
 * Label that uses OpenSans-Regular on Android from construction, and SetBold switches it to
 * OpenSans-Semibold; on other platforms both set FontFamily to null.
 */
using Xamarin.Forms;

namespace TruthOrDate.CustomViews
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            string fontName = "OpenSans-Regular", 
                   font = Device.RuntimePlatform == Device.Android ? fontName + ".ttf#" + fontName : null;
            FontFamily = font;
        }

        public void SetBold()
        {
            string fontName = "OpenSans-Semibold",
                   font = Device.RuntimePlatform == Device.Android ? fontName + ".ttf#" + fontName : null;
            FontFamily = font;
        }
    }
}
