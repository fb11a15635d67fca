/*
 * Code-behind for a view that ContaModulo registers for navigation; it only loads its XAML.
 */
namespace Otus.Modulo.Contas.Views
{
    using System.Windows.Controls;
    using Otus.Modulo.Contas.ViewModels;

    public partial class ContaFichaAtualizarView 
        : UserControl
    {
        public ContaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
