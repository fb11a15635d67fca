/*
 * Code-behind for OutrasInformacoesView, a CustomUserControl with no logic beyond loading its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views.ConhecimentoTransporteEletronicoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for OutrasInformacoesView.xaml
    /// </summary>
    public partial class OutrasInformacoesView : CustomUserControl
    {
        public OutrasInformacoesView()
        {
            // This must run before any element named in the XAML is used.
            InitializeComponent();
        }
    }
}
