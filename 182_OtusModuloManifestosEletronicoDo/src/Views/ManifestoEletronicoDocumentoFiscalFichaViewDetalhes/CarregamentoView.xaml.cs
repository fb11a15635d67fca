/*
 * Code-behind for a detail panel built on the shared CustomUserControl base; the constructor only
 * loads its XAML-defined layout.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views.ManifestoEletronicoDocumentoFiscalFichaViewDetalhes
{
    /// <summary>
    /// Lógica interna para CarregamentoView.xaml
    /// </summary>
    public partial class CarregamentoView : CustomUserControl
    {
        public CarregamentoView()
        {
            InitializeComponent();
        }
    }
}
