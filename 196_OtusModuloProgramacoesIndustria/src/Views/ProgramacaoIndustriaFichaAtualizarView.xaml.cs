/*
 * Code-behind for the update-programming view. It only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
namespace Otus.Modulo.ProgramacoesIndustria.Views
{
    /// <summary>
    /// Interação lógica para ProgramacaoIndustriaFichaAtualizarView.xam
    /// </summary>
    public partial class ProgramacaoIndustriaFichaAtualizarView : UserControl
    {
        public ProgramacaoIndustriaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
