/*
 * Loads the control's XAML-defined content through InitializeComponent. The class keeps no further
 * logic or state.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for PesquisaAvancadaManifestacaoDestinatarioView.xaml
    /// </summary>
    public partial class PesquisaAvancadaManifestacaoDestinatarioView : UserControl
    {
        public PesquisaAvancadaManifestacaoDestinatarioView()
        {
            InitializeComponent();
        }
    }
}
