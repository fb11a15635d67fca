using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class SelecaoProdutoAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Tab captions shown to the user: "SELECIONE", with the subtitle "Produtos para consulta".
        /// </summary>
        public SelecaoProdutoAbaViewModel(IViewModelDtoBase viewModel) : base("SELECIONE", "Produtos para consulta", viewModel)
        {
        }
    }
}
