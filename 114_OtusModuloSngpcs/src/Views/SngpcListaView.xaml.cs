using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.Sngpcs.Views
{
    /// <summary>
    /// Interaction logic for SngpcListaView.xaml
    /// </summary>
    public partial class SngpcListaView
    {
        /// <summary>
        /// Code-behind only loads the XAML; the view has no markup of its own.
        /// </summary>
        public SngpcListaView()
        {
            InitializeComponent();
        }
    }
}
