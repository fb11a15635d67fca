/*
 * WPF user control whose constructor builds its XAML-defined content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ManifestacoesDestinatario.Views
{
    public partial class ManifestacaoDestinatarioListaView : UserControl
    {
        public ManifestacaoDestinatarioListaView()
        {
            InitializeComponent();
        }
    }
}
