/*
 * Adds to the revalidation record view model a private Fechar method that closes the view by
 * calling FecharView.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Prism.Events;
using Servidor.Infra.Services;

namespace Servidor.Modulo.Revalidacoes.ViewModels
{
    public partial class RevalidacaoFichaViewModel : NavigationBase
    {
        private void Fechar()
        {
            FecharView();
        }
    }
}
