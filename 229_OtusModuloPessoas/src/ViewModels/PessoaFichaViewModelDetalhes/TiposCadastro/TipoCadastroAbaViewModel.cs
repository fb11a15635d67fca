/*
 * Provides an auxiliary tab titled "TIPO DE CADASTRO", subtitled "Cliente, Fornecedor", that wraps
 * the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro
{
    public class TipoCadastroAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TipoCadastroAbaViewModel(IViewModelDtoBase viewModel) : base("TIPO DE CADASTRO", "Cliente, Fornecedor", viewModel)
        {
        }
    }
}
