// Stand-in for Xamarin.Forms (not served here): the views, layouts and values that the project calls, written
// from its callers. No renderer draws them; the host (stubs/Phone) reads them as the visible texts of a page.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    /// <summary>
    /// Properties in this stub are plain auto-properties, so setting one raises no change notice
    /// and nothing can bind to it, unlike the bindable properties of Forms.
    /// </summary>
    public class BindableObject
    {
        // Attached values such as Grid.Row, kept for a renderer that is not here.
        internal readonly Dictionary<string, object> Attached = new Dictionary<string, object>();
    }

    public class Element : BindableObject
    {
        public Element Parent { get; internal set; }

        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        internal T Adopt<T>(T child) where T : Element
        {
            if (child != null)
            {
                child.Parent = this;
            }

            return child;
        }

        internal static IEnumerable<Element> Single(Element child)
        {
            return child == null ? Enumerable.Empty<Element>() : new[] { child };
        }
    }

    public class ElementCollection<T> : Collection<T> where T : Element
    {
        private readonly Element owner;

        public ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    public class VisualElement : Element
    {
        public Color BackgroundColor { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool InputTransparent { get; set; }
        public double Opacity { get; set; } = 1;
        public double HeightRequest { get; set; } = -1;
        public double WidthRequest { get; set; } = -1;
        public double Rotation { get; set; }
        public double TranslationX { get; set; }
        public double TranslationY { get; set; }
    }

    public class View : VisualElement
    {
        public Thickness Margin { get; set; }
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public class Page : VisualElement
    {
        public string Title { get; set; }

        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }
    }

    public class ContentPage : Page
    {
        private View content;

        public View Content
        {
            get => content;
            set => content = Adopt(value);
        }

        public override IEnumerable<Element> LogicalChildren => Single(Content);
    }

    public class ContentView : View
    {
        private View content;

        public View Content
        {
            get => content;
            set => content = Adopt(value);
        }
        public Thickness Padding { get; set; }

        public override IEnumerable<Element> LogicalChildren => Single(Content);
    }

    public class Frame : ContentView
    {
        public bool HasShadow { get; set; } = true;
        public float CornerRadius { get; set; }
        public Color BorderColor { get; set; }
    }

    public class ScrollView : ContentView
    {
    }

    public class Layout<T> : View where T : View
    {
        public Layout()
        {
            Children = new ElementCollection<T>(this);
        }

        public IList<T> Children { get; }

        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public class Grid : Layout<View>
    {
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public double RowSpacing { get; set; } = 6;
        public double ColumnSpacing { get; set; } = 6;

        public static void SetRow(BindableObject bindable, int value)
        {
            bindable.Attached["Grid.Row"] = value;
        }

        public static void SetColumn(BindableObject bindable, int value)
        {
            bindable.Attached["Grid.Column"] = value;
        }

        public static int GetRow(BindableObject bindable)
        {
            return bindable.Attached.TryGetValue("Grid.Row", out var row) ? (int)row : 0;
        }

        public static int GetColumn(BindableObject bindable)
        {
            return bindable.Attached.TryGetValue("Grid.Column", out var column) ? (int)column : 0;
        }
    }

    public class StackLayout : Layout<View>
    {
        public double Spacing { get; set; } = 6;
        public StackOrientation Orientation { get; set; }
    }

    public static class AbsoluteLayout
    {
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags)
        {
            bindable.Attached["AbsoluteLayout.LayoutFlags"] = flags;
        }
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class Label : View
    {
        public string Text { get; set; }
        public FormattedString FormattedText { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public string FontFamily { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }

        public Font Font
        {
            get => Font.SystemFontOfSize(FontSize);
            set => FontSize = value.FontSize;
        }
    }

    public class Entry : View
    {
        public string Text { get; set; }
        public string Placeholder { get; set; }
        public Color PlaceholderColor { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public string FontFamily { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
        public Aspect Aspect { get; set; }
    }

    public class BoxView : View
    {
    }

    public abstract class ImageSource
    {
        public static ImageSource FromFile(string file)
        {
            return new FileImageSource { File = file };
        }

        public static implicit operator ImageSource(string file)
        {
            // Every string becomes a file source here, whereas Forms turns an absolute URI with a
            // non-file scheme into a URI image source.
            return FromFile(file);
        }
    }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }
    }

    public class FormattedString
    {
        public IList<Span> Spans { get; } = new List<Span>();

        public override string ToString()
        {
            return string.Concat(Spans.Select(span => span.Text));
        }
    }

    public class Span
    {
        public string Text { get; set; }
        public FontAttributes FontAttributes { get; set; }
    }

    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : IGestureRecognizer
    {
        public event EventHandler Tapped;

        public ICommand Command { get; set; }

        // What a tap on the view that holds this recognizer does.
        public void SendTapped(View sender)
        {
            // Here Command runs with a null parameter and no CanExecute check, and Tapped gets
            // EventArgs.Empty. Forms checks CanExecute with CommandParameter, passes that
            // parameter and raises Tapped with TappedEventArgs.
            Command?.Execute(null);
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class Command : ICommand
    {
        private readonly Action execute;

        public Command(Action execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Handlers added to CanExecuteChanged are dropped in this stub, whereas the Forms Command
        /// keeps them and raises the event from ChangeCanExecute.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }

    public struct Color
    {
        public static readonly Color White = new Color(1, 1, 1, 1);
        public static readonly Color Black = new Color(0, 0, 0, 1);
        public static readonly Color LightGray = new Color(0.827, 0.827, 0.827, 1);

        public Color(double r, double g, double b, double a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public static Color FromHex(string hex)
        {
            // Only six- and eight-digit forms read as they do in Forms. Any string of seven
            // characters or fewer gets full alpha, so "#FFF" is parsed as 0xFFF and gives R 0, G
            // 15/255 and B 1, almost pure blue. Forms expands the short #RGB and #ARGB forms
            // instead.
            var argb = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber) | (hex.Length <= 7 ? 0xFF000000 : 0);
            return new Color((argb >> 16 & 255) / 255.0, (argb >> 8 & 255) / 255.0, (argb & 255) / 255.0, (argb >> 24) / 255.0);
        }

        public static Color Parse(string value)
        {
            return FromHex(value);
        }
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }

        public static Thickness Parse(string value)
        {
            var sizes = value.Split(',').Select(size => double.Parse(size, CultureInfo.InvariantCulture)).ToArray();
            return sizes.Length == 1 ? new Thickness(sizes[0])
                : sizes.Length == 2 ? new Thickness(sizes[0], sizes[1])
                : new Thickness(sizes[0], sizes[1], sizes[2], sizes[3]);
        }
    }

    public struct GridLength
    {
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public static GridLength Parse(string value)
        {
            if (value == "Auto")
            {
                return new GridLength(1, GridUnitType.Auto);
            }

            return value.EndsWith("*")
                ? new GridLength(value == "*" ? 1 : double.Parse(value.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star)
                : new GridLength(double.Parse(value, CultureInfo.InvariantCulture), GridUnitType.Absolute);
        }
    }

    public struct LayoutOptions
    {
        /// <summary>
        /// Only these four exist here, with the alignment kept as a string, whereas Forms
        /// LayoutOptions uses a LayoutAlignment enum and also offers the AndExpand variants.
        /// </summary>
        public static readonly LayoutOptions Start = new LayoutOptions("Start");
        public static readonly LayoutOptions Center = new LayoutOptions("Center");
        public static readonly LayoutOptions End = new LayoutOptions("End");
        public static readonly LayoutOptions Fill = new LayoutOptions("Fill");

        private LayoutOptions(string alignment)
        {
            Alignment = alignment;
        }

        public string Alignment { get; }
    }

    public struct Font
    {
        public double FontSize { get; private set; }

        public static Font SystemFontOfSize(double size)
        {
            return new Font { FontSize = size };
        }

        public static Font Parse(string value)
        {
            return SystemFontOfSize(double.Parse(value, CultureInfo.InvariantCulture));
        }
    }

    public class Easing
    {
        public static readonly Easing Linear = new Easing();
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public enum TextAlignment { Start, Center, End }

    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    public enum LineBreakMode { WordWrap, TailTruncation }

    public enum StackOrientation { Vertical, Horizontal }

    public enum AbsoluteLayoutFlags { None, XProportional }

    public enum Aspect { AspectFit, AspectFill, Fill }
}
