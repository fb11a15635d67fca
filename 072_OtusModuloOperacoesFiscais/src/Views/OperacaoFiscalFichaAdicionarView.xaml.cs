/*
 * Code-behind that only loads its XAML markup through InitializeComponent; no view model is
 * assigned here.
 */
using Otus.Modulo.OperacoesFiscais.ViewModels;
using System.Windows.Controls;

namespace Otus.Modulo.OperacoesFiscais.Views
{
    public partial class OperacaoFiscalFichaAdicionarView : UserControl
    {
        public OperacaoFiscalFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
