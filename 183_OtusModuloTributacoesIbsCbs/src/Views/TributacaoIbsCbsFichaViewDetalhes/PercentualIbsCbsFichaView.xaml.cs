/*
 * Code-behind for the state percentage detail form, built on CustomCrudUserControl. It only loads
 * its XAML.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.Coverage;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.TributacoesIbsCbs.Views.TributacaoIbsCbsFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para PercentualIbsCbsFichaView.xaml
    /// </summary>
    public partial class PercentualIbsCbsFichaView : CustomCrudUserControl
    {
        public PercentualIbsCbsFichaView()
        {
            InitializeComponent();
        }
    }
}
