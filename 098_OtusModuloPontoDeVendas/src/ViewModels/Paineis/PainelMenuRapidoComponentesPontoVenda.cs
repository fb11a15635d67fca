/*
 * Point-of-sale quick-menu components panel that binds the base generic to
 * VenderItemMenuRapidoPontoVendaEvent and adds no behaviour of its own; the event publisher and
 * selector go straight to the base constructor.
 */
using MelriRa.Application.Main.Dto.Vendas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuRapidoComponentesPontoVenda : PainelMenuRapidoComponentes<VenderItemMenuRapidoPontoVendaEvent>
    {
        public PainelMenuRapidoComponentesPontoVenda(
            IEventPublisher eventPublisher
            , Seletor<IPainel> seletor) : base(eventPublisher, seletor)
        {
        }
    }
}
