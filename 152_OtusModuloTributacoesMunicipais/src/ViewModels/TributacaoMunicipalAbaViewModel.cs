/*
 * Defines the main tab of the municipal taxation form, passing a fixed title and subtitle plus the
 * wrapped view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class TributacaoMunicipalAbaViewModel : AbaPrincipalViewModelBase
    {
        public TributacaoMunicipalAbaViewModel(IViewModelPrincipal viewModel) 
            : base("IMPOSTOS MUNICIPAIS", "ISSQN, ISS...", viewModel)
        {
        }
    }
}
