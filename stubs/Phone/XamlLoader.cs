// Part of the Windows Phone runtime stand-in: builds the objects that an app's embedded XAML describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace Microsoft.Phone
{
    /// <summary>
    /// An element becomes the stand-in type of its name, x:Name goes into the namescope, an attribute
    /// naming an event hooks the root's method of that name, other attributes set properties and
    /// {Binding P} reads P of the template's item. Property elements, attributes and markup
    /// extensions that the stand-in doesn't model are skipped.
    /// </summary>
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly Dictionary<string, Type> Types = typeof(XamlLoader).Assembly.GetExportedTypes().ToDictionary(t => t.Name);
        static readonly string[] ContentProperties = { "Children", "Items", "Buttons", "ApplicationLifetimeObjects", "Content" };

        /// <summary>The XAML embedded under this path, or null when there is none.</summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
                return stream == null ? null : XElement.Load(stream);
        }

        internal static void Load(object root, XElement xaml) =>
            Fill(root, xaml, root, (root as FrameworkElement)?.NameScope ?? new Dictionary<string, object>(), null);

        internal static object Build(XElement xaml, object root, Dictionary<string, object> scope, object item)
        {
            if (!Types.TryGetValue(xaml.Name.LocalName, out Type type)) throw new InvalidOperationException("XAML 中的未知类型 " + xaml.Name);
            object built = Activator.CreateInstance(type);
            Fill(built, xaml, root, scope, item);
            return built;
        }

        static void Fill(object target, XElement xaml, object root, Dictionary<string, object> scope, object item)
        {
            if (target is DataTemplate template)
            {
                template.Xaml = xaml.Elements().First();
                template.Root = root;
                return;
            }
            if (target is FrameworkElement element) element.NameScope = scope;
            foreach (XAttribute attribute in xaml.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name")
                {
                    scope[attribute.Value] = target;
                    name = "Name";
                }
                else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || name.Contains('.')) continue;
                EventInfo handler = target.GetType().GetEvent(name);
                if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, attribute.Value));
                    continue;
                }
                PropertyInfo property = target.GetType().GetProperty(name);
                object value = attribute.Value;
                if (attribute.Value.StartsWith("{"))
                {
                    // Any markup extension other than {Binding P} is skipped, and a binding reads
                    // P once from the template's item, unlike Silverlight, which resolves
                    // StaticResource and other extensions and keeps a binding updated from the
                    // DataContext.
                    if (item == null || !attribute.Value.StartsWith("{Binding ")) continue;
                    value = item.GetType().GetProperty(attribute.Value.Substring(9).TrimEnd('}').Trim()).GetValue(item);
                }
                // An attribute that names no writable property is skipped here, while the
                // Silverlight XAML parser throws a XamlParseException for it.
                if (property == null || !property.CanWrite) continue;
                Type type = property.PropertyType;
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, (string)value) : type == typeof(object) ? value : Convert.ChangeType(value, type));
            }
            foreach (XElement child in xaml.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                PropertyInfo property = name.Length == 2 ? target.GetType().GetProperty(name[1])
                    : ContentProperties.Select(n => target.GetType().GetProperty(n)).First(p => p != null);
                if (property == null) continue;
                foreach (XElement part in name.Length == 2 ? child.Elements() : new[] { child })
                {
                    object built = Build(part, root, scope, item);
                    if (property.GetValue(target) is IList list) list.Add(built);
                    else property.SetValue(target, built);
                }
            }
        }
    }
}
