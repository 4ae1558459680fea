/*
 * Slides a view into place from 1000 units above it, linearly over half a second.
 */
using Xamarin.Forms;

namespace TruthOrDate
{
    class Animations
    {
        public static void DownFromTop(View view)
        {
            view.TranslationY = -1000;
            view.TranslateTo(0, 0, 500, Easing.Linear);
        }
    }
}
