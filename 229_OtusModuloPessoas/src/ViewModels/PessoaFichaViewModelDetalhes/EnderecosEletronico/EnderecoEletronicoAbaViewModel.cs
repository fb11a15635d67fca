/*
 * Declares the electronic-address tab and passes its fixed title, its subtitle and the owning view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico
{
    public class EnderecoEletronicoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EnderecoEletronicoAbaViewModel(IViewModelDtoBase viewModel)
            : base("ENDEREÇOS ELETRÔNICOS", "E-mail, Site", viewModel)
        { 

        }
    }
}
