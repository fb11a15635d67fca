/*
 * Defines the legal-person tab, giving AbaAuxiliarViewModelBase its fixed title, subtitle and the
 * wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Juridicas
{
    public class JuridicaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public JuridicaAbaViewModel(IViewModelDtoBase viewModel) : base("JURÍDICA", "Fantasia, Responsável", viewModel)
        {
        }
    }
}
