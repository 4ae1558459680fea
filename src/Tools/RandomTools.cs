/*
 * Three abstract platform hooks, each with a static instance slot that shared code calls through;
 * each slot stays null until the platform assigns it.
 */
namespace TruthOrDate.Tools
{
    // The platform's tools, handed in by MainActivity.
    public class RandomTools
    {
        public abstract class AppRater
        {
            public static AppRater instance;

            public abstract void RateApp();
        }

        public abstract class KeyboardHider
        {
            public static KeyboardHider instance;

            public abstract void HideKeyboard();
        }

        public abstract class PopupLauncher
        {
            public static PopupLauncher instance;

            public abstract void LaunchPopup();
        }
    }
}
