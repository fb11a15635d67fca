/*
 * Interaction item, clearable through Limpar from IItemInteracao, that carries a description and a
 * response object and is confirmed by passing it a service and an event publisher.
 */
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public interface IQuebraContinuidadeEncerrante : IItemInteracao
    {
        string Descricao { get; }

        void Confirmar(IWService service, IEventPublisher eventPublisher);

        MelriRa.Infrastructure.Crosscutting.Concentrador.Akka.QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante { get; }
    }
}
