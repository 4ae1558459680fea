using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.BillingClient;
using Android.Views.InputMethods;
using Phone;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TruthOrDate.Tests
{
    // Runs the app through the host as a user would. Start() is a new launch of the app: its statics as a new
    // process has them, the store as on a new device, and the Properties file of this test (kept across restarts).
    public abstract class PhoneTest : IDisposable
    {
        protected readonly StringWriter Log = new StringWriter();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own file.
        /// </summary>
        private readonly string properties = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        private Handset phone;

        // The statics as a new process has them, read before any test (and its own calls on the store) runs.
        private static readonly (FieldInfo field, object value)[] launchStatics;

        /// <summary>
        /// Runs before any test, so a test's own SetPaid cannot leak into the captured launch
        /// values.
        /// </summary>
        static PhoneTest()
        {
            launchStatics = typeof(App).Assembly.GetTypes()
                .Append(typeof(InputMethodManager)).Append(typeof(PlayStore))
                .Where(type => !type.ContainsGenericParameters)
                .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(field => !field.IsInitOnly && !field.IsLiteral)
                .Select(field => (field, field.GetValue(null))).ToArray();
        }

        protected string[] Start(bool newDevice = true)
        {
            foreach (var (field, value) in launchStatics)
            {
                // newDevice: false keeps the store's price and purchase, so a SetPaid before
                // Start, or a purchase before a quit, carries over.
                if (newDevice || field.DeclaringType != typeof(PlayStore))
                {
                    field.SetValue(null, value);
                }
            }

            Application.PropertiesFile = properties;
            // Set before the launch, so the start-up lines are in Log.
            Console.SetOut(Log);
            phone = new Handset();
            return phone.Screen().Split(Environment.NewLine);
        }

        // The screen after the last of the lines.
        protected string[] Do(params string[] lines)
        {
            // With no lines the result is one empty line. With a quit it is null.
            var screen = "";
            foreach (var line in lines)
            {
                screen = phone.Input(line);
            }

            return screen?.Split(Environment.NewLine);
        }

        protected string[] AddPlayers(params string[] names)
        {
            // Three lines per name: open the dialog, type, confirm.
            return Do(names.SelectMany(name => new[] { "tap Add player +", "type " + name, "tap OK" }).ToArray());
        }

        protected void WriteProperties(string json)
        {
            File.WriteAllText(properties, json);
        }

        public void Dispose()
        {
            File.Delete(properties);
        }
    }
}
