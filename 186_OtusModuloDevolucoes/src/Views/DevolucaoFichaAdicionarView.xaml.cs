/*
 * Code-behind that only loads the XAML layout of the view for adding a return.
 */
using Otus.Modulo.Devolucoes.ViewModels;

namespace Otus.Modulo.Devolucoes.Views
{
    /// <summary>
    /// Interação lógica para DevolucaoFichaAdicionarView.xaml
    /// </summary>
    public partial class DevolucaoFichaAdicionarView
    {
        public DevolucaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
