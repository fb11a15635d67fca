/*
 * Quick-menu add-ons panel for the point of sale. It forwards add-on selection events to the base.
 * On abandon, it returns the left selector to the quick menu when one is in its history, and
 * otherwise goes all the way back.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using MelriRa.Application.Main.Dto.Vendas;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuRapidoAdicionaisPontoVenda : PainelMenuRapidoAdicionais<VenderItemMenuRapidoPontoVendaEvent, ItemMenuRapidoSelecionadoComponentesPontoVendasEvent>
    {
        private IModoFuncionamento _modoFuncionamento;
        public PainelMenuRapidoAdicionaisPontoVenda(IEventPublisher eventPublisher) : base(eventPublisher)
        {
            // Every published ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent reaches
            // SelecionouItemMenuRapido with its view model.
            eventPublisher.GetEvent<ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent>()
                .Subscribe((ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent itemEvent) =>
                {
                    SelecionouItemMenuRapido(itemEvent.ItemMenuRapidoViewModel);
                });
        }

        /// <summary>
        /// Must be called before Abandonar, which dereferences _modoFuncionamento without a null
        /// check.
        /// </summary>
        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _modoFuncionamento = modoFuncionamento;
        }

        protected override void Abandonar()
        {
            // Example: a history holding a PainelMenuRapidoBase selects it and stops, while a
            // history without one runs VoltarTudo.
            if (_modoFuncionamento.SeletorEsquerdo.Historico.Any(x => x.Is<PainelMenuRapidoBase>()))
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMenuRapidoBase>();
                return;
            }
            _modoFuncionamento.SeletorEsquerdo.VoltarTudo();
        }
    }
}
