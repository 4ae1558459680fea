// Stand-in for the Android device: only the members that src/Droid and the host call. No device runs here;
// StartActivity prints the intent it was given, and the soft keyboard is a flag that the host (stubs/Phone) raises.
using System;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context
    {
        public const string InputMethodService = "input_method";

        public object GetSystemService(string name)
        {
            // Only the input-method service exists in this stub and any other name gives null,
            // whereas Android returns its other system services.
            return name == InputMethodService ? new InputMethodManager() : null;
        }

        public void StartActivity(Intent intent)
        {
            Console.WriteLine("Context - Start activity " + intent);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        private readonly string action;
        private ActivityFlags flags;
        private Net.Uri data;

        public Intent(string action)
        {
            this.action = action;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            this.flags = flags;
            return this;
        }

        public Intent SetData(Net.Uri data)
        {
            this.data = data;
            return this;
        }

        public override string ToString()
        {
            return "Intent { act=" + action + " dat=" + data + " flg=" + flags + " }";
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        private string text;

        public static Uri Parse(string text)
        {
            return new Uri { text = text };
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }
}

namespace Android.App
{
    public class Application : Content.Context
    {
        public static Content.Context Context { get; } = new Application();
    }

    public class Activity : Content.Context
    {
        public Activity()
        {
            Window = new Window(this);
        }

        public View CurrentFocus { get; set; }
        public Window Window { get; }
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            // Here Finish runs OnStop at once and nothing else, whereas Android only schedules the
            // end and later runs onPause, onStop and onDestroy itself.
            IsFinishing = true;
            OnStop();
        }

        // The launcher's side: the host starts and stops the activity through these.
        public void PerformCreate(OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        public void PerformStop()
        {
            OnStop();
        }
    }
}

namespace Android.Views
{
    public class Window : OS.IBinder
    {
        public Window(App.Activity activity)
        {
            DecorView = new View(activity);
        }

        public View DecorView { get; }
    }

    public class View
    {
        private readonly App.Activity activity;

        public View(App.Activity activity)
        {
            this.activity = activity;
        }

        public OS.IBinder WindowToken => activity.Window;

        public void ClearFocus()
        {
            if (activity.CurrentFocus == this || activity.Window.DecorView == this)
            {
                activity.CurrentFocus = null;
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None
    }

    public class InputMethodManager
    {
        // The soft keyboard: the host shows it when the user types into an entry.
        public static bool KeyboardShown;

        public bool HideSoftInputFromWindow(OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || !KeyboardShown)
            {
                return false;
            }

            KeyboardShown = false;
            return true;
        }
    }
}
