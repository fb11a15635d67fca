// Stand-in for DevExpress.Xpf.Core.Theme and ThemeManager (DevExpress WPF 15.2): a theme is a name and the
// assembly that holds its resources; registered themes are kept by name until removed, and ThemeManager
// attaches a theme to an element (and, by inheritance, to its children). Loading the theme's resources is a
// renderer's job.
using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public class Theme
    {
        static readonly Dictionary<string, Theme> registered = new Dictionary<string, Theme>();

        public Theme(string name, string fullName, string category = null, Uri smallGlyph = null, Uri largeGlyph = null)
        {
            Name = name;
            FullName = fullName;
            Category = category;
        }

        public string Name { get; }
        public string FullName { get; }
        public string Category { get; }
        public string AssemblyName { get; set; }

        /// <summary>Registers the theme under its name; a theme of the same name is replaced.</summary>
        public static void RegisterTheme(Theme theme)
        {
            if (theme == null)
                throw new ArgumentNullException(nameof(theme));
            lock (registered)
                registered[theme.Name] = theme;
        }

        /// <summary>Removes the theme registered under the name; an unknown name does nothing.</summary>
        public static void RemoveTheme(string name)
        {
            lock (registered)
                registered.Remove(name);
        }

        /// <summary>The registered theme of that name, or null.</summary>
        internal static Theme FindTheme(string name)
        {
            lock (registered)
                return name != null && registered.TryGetValue(name, out var theme) ? theme : null;
        }
    }

    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(Theme), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>Applies the theme to the element and its children; the theme must be registered.</summary>
        public static void SetTheme(DependencyObject element, Theme theme)
        {
            if (theme != null && Theme.FindTheme(theme.Name) == null)
                throw new ArgumentException("The theme '" + theme.Name + "' is not registered.", nameof(theme));
            element.SetValue(ThemeProperty, theme);
        }
    }
}
