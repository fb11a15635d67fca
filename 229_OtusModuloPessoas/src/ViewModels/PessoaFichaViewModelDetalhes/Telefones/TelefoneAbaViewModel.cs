using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones
{
    /// <summary>
    /// Classe ViewModel para a aba de Telefones
    /// </summary>
    public class TelefoneAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Construtor padrão para TelefoneAbaViewModel
        /// </summary>
        public TelefoneAbaViewModel(IViewModelDtoBase viewModel) : base("TELEFONES", "Comercial, Celular", viewModel)
        {
        }
    }
}
