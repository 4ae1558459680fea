// Stand-in for Xamarin.Forms (not served here): the application with its Properties, the device's main loop,
// the animations, and Xamarin.Forms.Platform.Android. Written from the project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application
    {
        // Where Properties are kept between runs; tests point it at a temp folder.
        public static string PropertiesFile = Path.Combine(AppContext.BaseDirectory, "Properties.json");

        public Application()
        {
            Current = this;
            if (File.Exists(PropertiesFile))
            {
                // In this stub, saved values come from a JSON file beside the program and are read
                // back as strings, whereas Forms keeps Properties in the app's storage on the
                // device.
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PropertiesFile)))
                {
                    Properties[pair.Key] = pair.Value;
                }
            }
        }

        public static Application Current { get; set; }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public Page MainPage { get; set; }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        public void SendStart()
        {
            OnStart();
        }

        public void SendSleep()
        {
            OnSleep();
            SavePropertiesAsync();
        }

        public Task SavePropertiesAsync()
        {
            File.WriteAllText(PropertiesFile, JsonSerializer.Serialize(Properties));
            return Task.CompletedTask;
        }
    }

    public static class Device
    {
        public const string Android = "Android";

        private static readonly object gate = new object();
        private static readonly List<(DateTime due, TimeSpan interval, Func<bool> work)> queue = new List<(DateTime, TimeSpan, Func<bool>)>();

        public static string RuntimePlatform { get; internal set; }

        public static void BeginInvokeOnMainThread(Action action)
        {
            // Nothing runs until the host's RunPending picks the item up, unlike Forms, which
            // posts the action to the Android UI thread's looper.
            Post(TimeSpan.Zero, () =>
            {
                action();
                return false;
            });
        }

        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Post(interval, callback);
        }

        private static void Post(TimeSpan interval, Func<bool> work)
        {
            lock (gate)
            {
                queue.Add((DateTime.Now + interval, interval, work));
                Monitor.PulseAll(gate);
            }
        }

        // The main loop, run by the host on its own thread: the work that is due, in order, until none has come
        // for a moment (other threads may be about to post some).
        public static void RunPending()
        {
            while (true)
            {
                (DateTime due, TimeSpan interval, Func<bool> work) next;
                lock (gate)
                {
                    var index = queue.FindIndex(item => item.due <= DateTime.Now);
                    if (index < 0)
                    {
                        if (!Monitor.Wait(gate, 100))
                        {
                            return;
                        }

                        continue;
                    }

                    next = queue[index];
                    queue.RemoveAt(index);
                }

                if (next.work())
                {
                    Post(next.interval, next.work);
                }
            }
        }
    }

    // No renderer draws here, so an animation ends at once on its end values.
    public static class ViewExtensions
    {
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            view.Opacity = opacity;
            return Task.FromResult(false);
        }

        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        {
            view.Rotation = rotation;
            return Task.FromResult(false);
        }

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            view.TranslationX = x;
            view.TranslationY = y;
            return Task.FromResult(false);
        }
    }

    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            // Init here only sets the platform name and ignores both arguments, whereas
            // Xamarin.Forms sets up its Android platform services from the activity.
            Device.RuntimePlatform = Device.Android;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            application.SendStart();
        }

        public override void OnBackPressed()
        {
            if (!application.MainPage.SendBackButtonPressed())
            {
                base.OnBackPressed();
            }
        }

        protected override void OnStop()
        {
            application.SendSleep();
        }
    }
}
