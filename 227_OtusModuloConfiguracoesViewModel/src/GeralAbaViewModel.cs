/*
 * Subclasses AbaPrincipalViewModelBase without adding members, only fixing two constructor
 * strings.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class GeralAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// The supplied IViewModelPrincipal goes unchanged to the base constructor.
        /// </summary>
        public GeralAbaViewModel(IViewModelPrincipal viewModel) : base("GERAL", "Configurações gerais", viewModel)
        {
        }
    }
}
