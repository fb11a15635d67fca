/*
 * Code-behind for the account movement detail view. It derives from CustomUserControl instead of
 * UserControl, and its constructor only runs InitializeComponent to build the elements declared in
 * the matching XAML.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Otus.Infraestrutura.ChecagemLancamento;
using Otus.Infraestrutura.Dto;
using Otus.Infraestrutura.Messages.MovimentosConta;
using Otus.Infraestrutura.Messages.PreLancamentosFinanceiro;
using Otus.Infraestrutura.UserControls;
using Otus.Infraestrutura.UserControls.FilterControl;
using Otus.Infraestrutura.ViewModels.MovimentosConta;
using Otus.Infraestrutura.ViewModels.PreLancamentosFinanceiros;
using Otus.Infraestrutura.Views.PreLancamentosFinanceiro;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.MovimentosConta.Views.MovimentoContaFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para MovimentoContaView.xaml
    /// </summary>
    public partial class MovimentoContaView : CustomUserControl
    {
        public MovimentoContaView()
        { 
            // The base constructor has already run by this point, so the XAML elements are built
            // on top of whatever CustomUserControl set up.
            InitializeComponent();
        }
    }
}
