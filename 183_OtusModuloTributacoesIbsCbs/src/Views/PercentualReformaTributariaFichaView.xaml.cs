/*
 * Code-behind for the percentual form view. It only loads its XAML, and all logic stays in the
 * view models.
 */
using System.Windows.Controls;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesIbsCbs.Views
{
    /// <summary>
    /// Interaction logic for PercentualReformaTributariaFichaView.xaml
    /// </summary>
    public partial class PercentualReformaTributariaFichaView : UserControl
    {
        public PercentualReformaTributariaFichaView()
        {
            InitializeComponent();
        }
    }
}
