/*
 * Code-behind for CobrancaView, a custom user control whose constructor only loads its XAML
 * markup.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.RenegociacaoECobrancas.Views.RenegociacaoECobrancasFichaViewDetalhes
{
    public partial class CobrancaView : CustomUserControl
    {
        public CobrancaView()
        {
            InitializeComponent();
        }
    }
}
