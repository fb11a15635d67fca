/*
 * Code-behind that only loads the XAML layout of the view for updating a return.
 */
using Otus.Modulo.Devolucoes.ViewModels;

namespace Otus.Modulo.Devolucoes.Views
{
    /// <summary>
    /// Interação lógica para DevolucaoFichaAtualizarView.xaml
    /// </summary>
    public partial class DevolucaoFichaAtualizarView
    {
        public DevolucaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
