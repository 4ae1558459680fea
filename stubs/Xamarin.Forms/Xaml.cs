// Stand-in for Xamarin.Forms.Xaml (not served here): builds a page or view from its embedded .xaml at run time,
// as the InitializeComponent that Xamarin.Forms.targets writes asks.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is only stored; this loader never reads it and always builds from the XAML at
        /// run time, whereas a Forms build compiles XAML marked Compile ahead of time.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    public static class Extensions
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var assembly = callingType.Assembly;
            var resource = assembly.GetManifestResourceNames().Single(name => name.EndsWith("." + callingType.Name + ".xaml"));
            using (var stream = assembly.GetManifestResourceStream(resource))
            {
                Fill(view, XElement.Load(stream), view);
            }

            return view;
        }

        private static void Fill(object target, XElement xml, object root)
        {
            var type = target.GetType();
            foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name.LocalName.Split('.');
                if (attribute.Name == X + "Name")
                {
                    root.GetType().GetField(attribute.Value, Members).SetValue(root, target);
                }
                else if (name.Length == 2)
                {
                    var setter = typeof(View).Assembly.GetType("Xamarin.Forms." + name[0]).GetMethod("Set" + name[1]);
                    setter.Invoke(null, new[] { target, Parse(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (type.GetEvent(name[0]) is EventInfo handler)
                {
                    var method = root.GetType().GetMethod(attribute.Value, Members);
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, method));
                }
                else if (attribute.Name.Namespace != X)
                {
                    var property = type.GetProperty(name[0]);
                    // Attribute text is always converted literally, so markup extensions such as
                    // {Binding} or {StaticResource} are not evaluated as the Forms loader would
                    // evaluate them.
                    property.SetValue(target, Parse(attribute.Value, property.PropertyType));
                }
            }

            foreach (var child in xml.Elements())
            {
                var name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    foreach (var value in child.Elements())
                    {
                        Assign(target, type.GetProperty(name[1]), Create(value, root));
                    }
                }
                else
                {
                    // A child written inside an element goes to its content property.
                    var content = new[] { "Content", "Children", "Spans" }.Select(type.GetProperty).First(p => p != null);
                    Assign(target, content, Create(child, root));
                }
            }
        }

        private static object Create(XElement xml, object root)
        {
            var ns = xml.Name.NamespaceName;
            // Types from a clr-namespace are looked up only in the page's own assembly, because
            // everything after the first ';', including assembly=, is dropped; Forms loads the
            // named assembly.
            var type = ns.StartsWith("clr-namespace:")
                ? root.GetType().Assembly.GetType(ns.Substring(14).Split(';')[0] + "." + xml.Name.LocalName)
                : typeof(View).Assembly.GetType("Xamarin.Forms." + xml.Name.LocalName);
            var created = Activator.CreateInstance(type);
            Fill(created, xml, root);
            return created;
        }

        private static void Assign(object target, PropertyInfo property, object value)
        {
            if (property.GetValue(target) is IList list)
            {
                list.Add(value);
            }
            else
            {
                property.SetValue(target, value);
            }
        }

        // The attribute value converters: enums, numbers, named values (White, Center), then Parse or a cast from text.
        private static object Parse(string value, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }

            var named = type.GetField(value, BindingFlags.Public | BindingFlags.Static);
            if (named != null)
            {
                return named.GetValue(null);
            }

            var parse = type.GetMethod("Parse", new[] { typeof(string) }) ?? type.GetMethod("op_Implicit", new[] { typeof(string) });
            return parse.Invoke(null, new object[] { value });
        }
    }
}
