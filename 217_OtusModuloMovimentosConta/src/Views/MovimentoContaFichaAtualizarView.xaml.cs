/*
 * Code-behind for the form that updates an account movement. Its constructor only runs
 * InitializeComponent, which builds the elements declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Otus.Infraestrutura.Metadata;
using Otus.Infraestrutura.Services.MensagensSistema;
using Otus.Infraestrutura.ViewModels.MovimentosConta;
using Otus.Infraestrutura.ViewModels.PreLancamentosFinanceiros;
using Otus.Infraestrutura.Views.Base;

namespace Otus.Modulo.MovimentosConta.Views
{
    public partial class MovimentoContaFichaAtualizarView : UserControl
    {
        public MovimentoContaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
