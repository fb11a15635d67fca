/*
 * Wraps an IViewModelBase as a tab titled "PRESCRIÇÕES" with the subtitle "Histórico, inclusão,
 * edição...", passing all three to AbaViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.InformacoesOticas
{
    public class InformacaoOticaAbaViewModel : AbaViewModelBase
    {
        public InformacaoOticaAbaViewModel(IViewModelBase viewModel) : base("PRESCRIÇÕES", "Histórico, inclusão, edição...", viewModel)
        {

        }
    }
}
