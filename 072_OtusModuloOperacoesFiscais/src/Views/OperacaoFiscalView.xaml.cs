/*
 * Code-behind deriving from the shared CustomUserControl rather than UserControl; its constructor
 * only loads the XAML markup through InitializeComponent, and no view model is assigned here.
 */
using Otus.Infraestrutura.UserControls;
using Otus.Modulo.OperacoesFiscais.ViewModels;
using System.Windows.Controls;
using Otus.Infraestrutura.Constant;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OperacoesFiscais.Views
{
    public partial class OperacaoFiscalView : CustomUserControl
    {
        public OperacaoFiscalView()
        {
            InitializeComponent();
        }
    }
}
