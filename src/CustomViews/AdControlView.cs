/*
 * Defines an internal Xamarin.Forms view type that adds no properties or behavior.
 */
using Xamarin.Forms;

namespace TruthOrDate.CustomViews
{
    class AdControlView : View
    {
        public AdControlView()
        {
        }
    }
}
