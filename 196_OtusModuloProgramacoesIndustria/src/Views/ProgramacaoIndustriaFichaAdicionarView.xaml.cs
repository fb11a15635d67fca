/*
 * Code-behind for the add-programming view. It holds no logic beyond loading its XAML layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using Otus.Infraestrutura.Helpers;
using Otus.Modulo.ProgramacoesIndustria.ViewModels;

namespace Otus.Modulo.ProgramacoesIndustria.Views
{
    /// <summary>
    /// Interação lógica para ProgramacaoIndustriaFichaAdicionarView.xam
    /// </summary>
    public partial class ProgramacaoIndustriaFichaAdicionarView : UserControl
    {
        public ProgramacaoIndustriaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
