/*
 * Builds the form's single tab at construction: a RenegociacaoViewModel made from the given
 * service and notification, wrapped in RenegociacaoAbaViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.RenegociacaoPagamentos.ViewModels
{
    public class RenegociacaoPagamentoFormulario : Formulario
    {
        public RenegociacaoPagamentoFormulario(IWService service, INotificacao notificacao)
        {
            AdicionarProjetarAbas(new RenegociacaoAbaViewModel(new RenegociacaoViewModel(service, notificacao)));
        }
    }
}
