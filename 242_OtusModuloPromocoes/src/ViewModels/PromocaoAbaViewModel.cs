/*
 * Defines the main tab of the promotion form and passes its title, subtitle and owning view model
 * to the shared tab base.
 */
using MelriRa.Application.Main.Dto.Cadastros.PermissoesUsuario;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public PromocaoAbaViewModel(IViewModelPrincipal viewModel) : base("PROMOÇÃO", "Dados principais", viewModel) { }
    }
}
