/*
 * The main tab of the state taxation form, titled in capitals with a description subtitle,
 * wrapping the principal view-model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class TributacaoEstadualAbaViewModel : AbaPrincipalViewModelBase
    {
        public TributacaoEstadualAbaViewModel(IViewModelPrincipal viewModel) : base("IMPOSTOS ESTADUAIS", "Descrição", viewModel)
        {

        }
    }
}
