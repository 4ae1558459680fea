using Xamarin.Forms;

namespace TruthOrDate.CustomViews
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            string closeFont = "OpenSans-Regular", 
                   font = Device.RuntimePlatform == Device.Android ? closeFont + ".ttf#" + closeFont : null;
            FontFamily = font;
        }

        public void SetBold()
        {
            string closeFont = "OpenSans-Semibold",
                   font = Device.RuntimePlatform == Device.Android ? closeFont + ".ttf#" + closeFont : null;
            FontFamily = font;
        }
    }
}
