/*
 * Code-behind for the state percentage detail list, built on CustomCrudUserControl. It only loads
 * its XAML.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.Coverage;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.TributacoesIbsCbs.Views.TributacaoIbsCbsFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para PercentualIbsCbsListaView.xaml
    /// </summary>
    public partial class PercentualIbsCbsListaView : CustomCrudUserControl
    {
        public PercentualIbsCbsListaView()
        {
            InitializeComponent();
        }
    }
}
