/*
 * Code-behind that only calls InitializeComponent to load the control's XAML-defined content and
 * keeps no state or logic of its own.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for PesquisaAvancadaManifestacaoDestinatarioCteView.xaml
    /// </summary>
    public partial class PesquisaAvancadaManifestacaoDestinatarioCteView : UserControl
    {
        public PesquisaAvancadaManifestacaoDestinatarioCteView()
        {
            InitializeComponent();
        }
    }
}
