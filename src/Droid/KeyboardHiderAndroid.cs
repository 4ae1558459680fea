using Android.App;
using Android.Content;
using Android.Views.InputMethods;

namespace TruthOrDate.Droid
{
    class KeyboardHiderAndroid : Tools.RandomTools.KeyboardHider
    {
        private Context context;

        public KeyboardHiderAndroid(Context context)
        {
            this.context = context;
        }

        public override void HideKeyboard()
        {
            // Does nothing unless the context is an Activity and the input method service exists,
            // because the window token comes from the activity's focused view.
            if (context.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager && context is Activity activity)
            {
                // If there is a keyboard open, hide it
                var token = activity.CurrentFocus?.WindowToken;
                inputMethodManager.HideSoftInputFromWindow(token, HideSoftInputFlags.None);
                // Also, clear the focus of the current view items
                activity.Window.DecorView.ClearFocus();
            }
        }
    }
}
