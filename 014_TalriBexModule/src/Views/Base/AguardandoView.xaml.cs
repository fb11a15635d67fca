/*
 * Shows a waiting indicator whose four loader borders are painted white once the XAML is built.
 */
using TalriBex.Module.Styles.Loaders;
using System.Windows.Controls;
using System.Windows.Media;

namespace TalriBex.Module.Views.Base
{
    public partial class AguardandoView : UserControl
    {
        public AguardandoView()
        {
            InitializeComponent();

            // This must run after InitializeComponent, which creates Loader.
            Loader.Border1.Background = Brushes.White;
            Loader.Border2.Background = Brushes.White;
            Loader.Border3.Background = Brushes.White;
            Loader.Border4.Background = Brushes.White;
        }
    }
}
