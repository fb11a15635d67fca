/*
 * Code-behind for a view that ContaModulo registers for navigation; it only loads its XAML.
 */
namespace Otus.Modulo.Contas.Views
{
    using Otus.Modulo.Contas.ViewModels;

    using System.Windows.Controls;

    public partial class ContaFichaAdicionarView 
        : UserControl
    {
        public ContaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
