/*
 * Defines the information tab, passing to the base class its title, a subtitle naming the date and
 * NCM fields, and the view model it hosts.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public class InformacaoGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtor 
        public InformacaoGeradorDevolucaoIcmsStSimplesNacionalAbaViewModel(IViewModelPrincipal viewModel)
            : base("INFORMAÇÕES", "Data, NCM...", viewModel)
        {
        }
        #endregion
    }
}
