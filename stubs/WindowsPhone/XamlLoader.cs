// Stand-in for the phone: reads the app's embedded XAML into the stand-in's objects (see Application.LoadComponent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    internal class XamlScope
    {
        public readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        public readonly List<object> Elements = new List<object>();
    }

    internal static class XamlLoader
    {
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The XAML at path in the assembly's resources, or null.
        private static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
                return stream == null ? null : XElement.Load(stream);
        }

        public static string ClassOf(Assembly assembly, string path)
        {
            return (string)Read(assembly, path)?.Attribute(Xaml + "Class");
        }

        // "/Assembly;component/Path.xaml" is loaded onto component, which stands for the root element.
        public static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            XElement root = Read(Assembly.Load(parts[0]), parts[1])
                ?? throw new IOException("XAML not found: " + resourceLocator.OriginalString);
            XamlScope scope = new XamlScope();
            if (component is FrameworkElement element)
                element.Scope = scope;
            Apply(root, component, component, scope);
            Children(root, component, component, scope);
        }

        private static object Build(XElement xml, object parent, object root, XamlScope scope)
        {
            // Templates are never built here, so a list's rows get no elements, unlike the phone,
            // which expands a DataTemplate for each item.
            if (xml.Name.LocalName == "DataTemplate")
                return null;
            Type type = TypeOf(xml.Name);
            // An element type that cannot be resolved gives null here, where Silverlight's parser
            // fails with a XamlParseException.
            object created = type == null ? null : Activator.CreateInstance(type);
            if (created != null)
            {
                scope.Elements.Add(created);
                if (created is FrameworkElement element)
                    element.Scope = scope;
                Apply(xml, created, root, scope);
                if (parent is ApplicationBar bar)
                    bar.Buttons.Add(created);
            }
            // A layout element with no type is passed through: its children go to its parent.
            Children(xml, created ?? parent, root, scope);
            return created;
        }

        private static void Children(XElement xml, object target, object root, XamlScope scope)
        {
            foreach (XElement child in xml.Elements())
            {
                string[] owner = child.Name.LocalName.Split('.');
                if (owner.Length == 1)
                {
                    Build(child, target, root, scope);
                    continue;
                }

                // A property element, such as PhoneApplicationPage.ApplicationBar, where the target has that property.
                PropertyInfo property = target?.GetType().GetProperty(owner[1]);
                if (property == null)
                    continue;
                List<object> values = child.Elements().Select(value => Build(value, null, root, scope)).Where(value => value != null).ToList();
                if (property.CanWrite)
                    property.SetValue(target, values.FirstOrDefault());
                else if (property.GetValue(target) is IList list)
                    values.ForEach(value => list.Add(value));
            }
        }

        // The presentation namespace is System.Windows.Controls; clr-namespace:NS;assembly=A is NS.
        private static Type TypeOf(XName name)
        {
            string ns = name.Namespace == Presentation ? "System.Windows.Controls"
                : name.NamespaceName.StartsWith("clr-namespace:") ? name.NamespaceName.Substring(14).Split(';')[0]
                : null;
            if (ns == null)
                return null;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(ns + "." + name.LocalName))
                .FirstOrDefault(type => type != null);
        }

        // Names the element, hooks its events to the root's methods and sets its plain values;
        // attached properties and {...} values are left alone.
        private static void Apply(XElement xml, object target, object root, XamlScope scope)
        {
            foreach (XAttribute attribute in xml.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == Xaml + "Name")
                    scope.Names[attribute.Value] = target;
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None
                    || name.Contains('.') || attribute.Value.StartsWith("{"))
                    continue;

                EventInfo handled = target.GetType().GetEvent(name);
                if (handled != null)
                {
                    // A handler that is not found throws MissingMethodException here, where
                    // Silverlight reports a XamlParseException.
                    MethodInfo handler = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?? throw new MissingMethodException(root.GetType().Name, attribute.Value);
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, handler));
                    continue;
                }

                PropertyInfo property = target.GetType().GetProperty(name);
                if (property == null || property.SetMethod == null || !property.SetMethod.IsPublic)
                    continue;
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Only string, object, bool and enum values are set. Numbers, brushes, thicknesses
                // and other values that Silverlight converts from text are skipped.
                if (type == typeof(string) || type == typeof(object))
                    property.SetValue(target, attribute.Value);
                else if (type == typeof(bool))
                    property.SetValue(target, bool.Parse(attribute.Value));
                else if (type.IsEnum)
                    property.SetValue(target, Enum.Parse(type, attribute.Value));
            }
        }
    }
}
