// The host: stands in for the phone, doing what Android does for this app and no more. It starts MainActivity as
// the launcher would, shows the current page as its visible texts, and takes the user's lines:
//   tap X [#N]   tap the element with the text, image file or x:Name X (the Nth when several match)
//   type X       type X into the visible entry
//   back         the back button
//   (empty)      look again
//   quit         leave the app: it goes to sleep and its Properties are saved
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Views.InputMethods;
using TruthOrDate.Droid;
using Xamarin.Forms;

namespace Phone
{
    public class Handset
    {
        public readonly MainActivity Activity = new MainActivity();

        public Handset()
        {
            Activity.PerformCreate(null);
            Device.RunPending();
        }

        public Page Page => Application.Current.MainPage;

        // Answers a line with the screen after it, or with null once the app is left.
        public string Input(string line)
        {
            var words = line.Trim().Split(' ', 2);
            switch (words[0])
            {
                case "":
                    break;
                case "tap":
                    var target = words.Length > 1 ? words[1] : "";
                    var nth = 1;
                    var hash = target.LastIndexOf(" #");
                    if (hash > 0 && int.TryParse(target.Substring(hash + 2), out nth))
                    {
                        target = target.Substring(0, hash);
                    }

                    var found = Visible().Where(item => item.keys.Contains(target)).Skip(nth - 1).FirstOrDefault();
                    if (found.view == null)
                    {
                        return "(nothing to tap called \"" + target + "\")\n" + Screen();
                    }

                    Tap(found.view);
                    break;
                case "type":
                    var entry = Visible().Select(item => item.view).OfType<Entry>().FirstOrDefault();
                    if (entry == null)
                    {
                        return "(no entry to type into)\n" + Screen();
                    }

                    entry.Text = words.Length > 1 ? words[1] : "";
                    Activity.CurrentFocus = new Android.Views.View(Activity);
                    InputMethodManager.KeyboardShown = true;
                    break;
                case "back":
                    Activity.OnBackPressed();
                    if (Activity.IsFinishing)
                    {
                        return null;
                    }

                    break;
                case "quit":
                    Activity.PerformStop();
                    return null;
                default:
                    return "(say tap X, tap X #N, type X, back, quit, or nothing to look again)\n" + Screen();
            }

            Device.RunPending();
            return Screen();
        }

        public string Screen()
        {
            var lines = Visible().Select(item => item.shown).Where(shown => !string.IsNullOrEmpty(shown)).ToList();
            lines.Insert(0, "=== " + Page.GetType().Name + " ===");
            if (InputMethodManager.KeyboardShown)
            {
                lines.Add("(keyboard)");
            }

            return string.Join(Environment.NewLine, lines);
        }

        // The visible elements of the page in order, each with what it shows and what it can be tapped by. An
        // element's x:Name is the field that holds it, so the names of pages built in code count too; a view with
        // no text shows its name when it is a dialog's outside or a plain view (BoxView, the ad banner). What a
        // later view filling the same grid cell covers (a dialog over the page) still shows but takes no taps.
        public List<(Element view, string shown, string[] keys)> Visible()
        {
            var found = new List<(Element, string, string[])>();
            var names = new Dictionary<Element, string>();
            void Walk(Element element, bool covered)
            {
                if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
                {
                    return;
                }

                foreach (var field in element.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(element) is Element named)
                    {
                        names.TryAdd(named, field.Name);
                    }
                }

                names.TryGetValue(element, out var name);
                var text = element switch
                {
                    Label label => label.FormattedText?.ToString() ?? label.Text,
                    Entry entry => entry.Text,
                    Image image => (image.Source as FileImageSource)?.File,
                    _ => null
                };
                var shown = element switch
                {
                    Entry entry => "[" + (string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text) + "]",
                    _ when text == null && name != null && (element is Grid grid ? grid.GestureRecognizers.Count > 0 : !(element is Layout<View> || element is ContentView)) => "[" + name + "]",
                    _ => text
                };
                found.Add((element, shown, covered ? new string[0] : new[] { text, name, (element as Entry)?.Placeholder }));
                var children = element.LogicalChildren.ToList();
                for (var i = 0; i < children.Count; i++)
                {
                    Walk(children[i], covered || element is Grid && children.Skip(i + 1).Any(above => Covers(above, children[i])));
                }
            }

            Walk(Page, false);
            return found;
        }

        private static bool Covers(Element above, Element below)
        {
            return above is View view && view.IsVisible && view.Opacity > 0 && !view.InputTransparent
                && view.HorizontalOptions.Alignment == "Fill" && view.VerticalOptions.Alignment == "Fill"
                && Grid.GetRow(above) == Grid.GetRow(below) && Grid.GetColumn(above) == Grid.GetColumn(below);
        }

        // A tap goes to the nearest view that takes taps: the element itself or its parents. Where a view lets taps
        // through (InputTransparent), the tap lands on the view drawn beneath it in the same grid.
        private static void Tap(Element element)
        {
            while (element != null)
            {
                if (element is View view && !view.InputTransparent && view.GestureRecognizers.Count > 0)
                {
                    foreach (var recognizer in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        recognizer.SendTapped(view);
                    }

                    return;
                }

                var siblings = (element.Parent as Grid)?.Children;
                var index = siblings?.IndexOf((View)element) ?? -1;
                element = element is View { InputTransparent: true } && index > 0 ? siblings[index - 1] : element.Parent;
            }
        }
    }
}
