namespace LordeTia.Shell.Views
{
    using DevExpress.Xpf.Core;

    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView
    {
        public ShellView()
        {
            var theme = new Theme("ZenriZo", "DevExpress.Xpf.Themes.ZenriZo.v15.2", "Standard Themes")
                            {
                                AssemblyName = "DevExpress.Xpf.Themes.ZenriZo.v15.2"
                            };

            // Register the theme before applying it to the window.
            Theme.RegisterTheme(theme);
            // Set the theme before InitializeComponent so the controls load already themed.
            ThemeManager.SetTheme(this, theme);
            InitializeComponent();
        }
    }
}
