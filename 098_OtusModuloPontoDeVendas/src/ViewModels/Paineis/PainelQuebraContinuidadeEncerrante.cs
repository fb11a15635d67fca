/*
 * Presents the actions available for a break in encerrante continuity reported for a pump, and
 * carries out the one the operator confirms. SetarQuebraContinuidadeEncerrante must run first. It
 * chooses the actions from the response and wraps each in a one-option combo inside an outer
 * combo, which Load and F2Method then unwrap. Load either publishes
 * AntesRegistrarDescontinuidadeEncerrante at once or waits for the operator to choose the
 * discontinuity action. F2Method confirms the chosen action through the service and event
 * publisher and decides whether the panel stays open.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Extencoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Application.Main.Dto.Cadastros.ProgramaFidelidade;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates.PedidosVendas;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Models;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelQuebraContinuidadeEncerrante : PainelInteracao<PainelQuebraContinuidadeEncerrante>
    {
        private readonly IWService _service;
        private readonly IEventPublisher _eventPublisher;
        private ItemInteracaoComboBoxFocusable _comboBox;

        public PainelQuebraContinuidadeEncerrante(){}

        public PainelQuebraContinuidadeEncerrante(IWService service, IEventPublisher eventPublisher,Seletor<IPainel> seletor) : base(seletor)
        {
            _service= service;
            _eventPublisher = eventPublisher;
        }

        private IEnumerable<LacreBombaDto> ObterLacresBomba(int numeroBomba)
        {
            // Fetches the pump's seals through the service channel. It is used only for the
            // discontinuity action of responses that were not aborted.
            return _service.Canal<ITanqueModuleService, IEnumerable<LacreBombaDto>>(x=>x.ObterLacresBomba(numeroBomba));
        }

        private ItemInteracaoComboBox CriarComboBox(IQuebraContinuidadeEncerrante quebraContinuidadeEncerrante)
        {
            // Each action gets its own one-item list, so the outer combo's selection is a combo
            // whose selected item is the action. Load and F2Method unwrap both levels.
            var listas = new Lista<IItemInteracao>();
            listas.Adicionar(quebraContinuidadeEncerrante);
            return ItemInteracaoComboBox.Criar().ComValor(listas).ComDescricao(quebraContinuidadeEncerrante.Descricao).Build();
        }

        public void SetarQuebraContinuidadeEncerrante(QuebraContinuidadeEncerranteResponse quebraContinuidadeEncerranteResponse)
        {
            var lista = new Lista<IItemInteracao>();
            // Aborted responses offer only the discontinuity action, without seals.
            if (quebraContinuidadeEncerranteResponse.MotivoDescontinuidade == MotivoDescontinuidade.Abortado)
            {
                lista.Adicionar(CriarComboBox(DescontinuidadeEncerranteItemInteracao.Criar().ComValor(quebraContinuidadeEncerranteResponse).Build()));
            }
            else if (quebraContinuidadeEncerranteResponse.TotalLitros < 0)
            {
                lista.Adicionar(CriarComboBox(DescontinuidadeEncerranteItemInteracao.Criar().ComLacres(ObterLacresBomba(quebraContinuidadeEncerranteResponse.NumeroBomba)).ComValor(quebraContinuidadeEncerranteResponse).Build()));
            }
            else
            {
                lista.Adicionar(CriarComboBox(AbastecimentoValidoItemInteracao.Criar().ComValor(quebraContinuidadeEncerranteResponse).Build()));
                // The manual-note option is added only when DadosSistema.IsPaf is set, so this
                // branch yields two or three options.
                if (DadosSistema.IsPaf)
                {
                    lista.Adicionar(CriarComboBox(NotaManualItemInteracao.Criar().ComValor(quebraContinuidadeEncerranteResponse).Build()));
                }
                lista.Adicionar(CriarComboBox(DescontinuidadeEncerranteItemInteracao.Criar().ComLacres(ObterLacresBomba(quebraContinuidadeEncerranteResponse.NumeroBomba)).ComValor(quebraContinuidadeEncerranteResponse).Build()));
            }
            _comboBox = ItemInteracaoComboBoxFocusable.Criar().ComDescricao("Informe a ação a ser realizada").ComValor(lista).Build();
            // Adds to Campos without clearing it; UnLoad is what empties the fields between uses.
            Campos.Add(_comboBox);
        }

        protected override void F2Method()
        {
            var itemQuebraContinuidadeEncerrante = _comboBox.Valor.ItemSelecionado.To<ItemInteracaoComboBox>().Valor.ItemSelecionado.To<IQuebraContinuidadeEncerrante>();
            itemQuebraContinuidadeEncerrante.Confirmar(_service, _eventPublisher);
            // When liters are positive the panel stays open. Every option is cleared and the
            // selection returns to the first, so the operator can act again.
            if (itemQuebraContinuidadeEncerrante.QuebraContinuidadeEncerrante.TotalLitros > 0)
            {
                foreach (var item in _comboBox.Valor.Itens)
                {
                    item.Limpar();
                }
                _comboBox.Valor.PosicionarNoPrimeiro();
                return;
            }
            // Zero or negative liters end the break. Removal is requested for the empresa and
            // nozzle, the panel closes, and focus returns to the fiscal document panel's
            // information field.
            _eventPublisher.Publish(new RemoverQuebraContinuidadeEncerranteRequest(itemQuebraContinuidadeEncerrante.QuebraContinuidadeEncerrante.EmpresaReferencia,itemQuebraContinuidadeEncerrante.QuebraContinuidadeEncerrante.IdBico));
            Seletor.Voltar();
            Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }

	    public override void Load()
        {
            // The as cast yields null when the selected action is not the discontinuity one, which
            // then fails the IsNotNull check below.
            var descontinuidadeEncerranteItemInteracao = _comboBox.Valor.ItemSelecionado.To<ItemInteracaoComboBox>().Valor.ItemSelecionado as DescontinuidadeEncerranteItemInteracao;

            // For a negative-liters response in PAF mode the only option is the discontinuity
            // action, so the event is published without asking. Aborted responses also have one
            // option but are excluded here.
            if (_comboBox.Valor.Numero == 1 && descontinuidadeEncerranteItemInteracao.IsNotNull() && DadosSistema.IsPaf && descontinuidadeEncerranteItemInteracao.QuebraContinuidadeEncerrante.MotivoDescontinuidade != MotivoDescontinuidade.Abortado)
            {
                EmitirCuponsAbastecimentosPendentes(descontinuidadeEncerranteItemInteracao.NumeroBico);
            }
            else
            {
                // In every other case the event waits until the operator selects the discontinuity
                // action in PAF mode, and then it needs a yes to the prompt.
                _comboBox.Valor.WhenAlterouItemSelecionado.Where(x=>x.To<ItemInteracaoComboBox>().Valor.ItemSelecionado is DescontinuidadeEncerranteItemInteracao && DadosSistema.IsPaf).Subscribe(x =>
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Emitir os cupons pendentes e registrar descontinuidade de encerrante?") == MessageBoxResult.Yes)
                    {
                        EmitirCuponsAbastecimentosPendentes(x.To<ItemInteracaoComboBox>().Valor.ItemSelecionado.To<DescontinuidadeEncerranteItemInteracao>().NumeroBico);
                    }
                    else
                    {
                        // On no, the selection moves back to the first option after 200 ms.
                        DormirAsync(dormirMiliSegundos: 200, action: o=>_comboBox.Valor.PosicionarNoPrimeiro());
                    }
                });
            }
        }

        private void EmitirCuponsAbastecimentosPendentes(int numeroBico)
        {
            _eventPublisher.Publish(new AntesRegistrarDescontinuidadeEncerrante(numeroBico));
        }

        public override void UnLoad()
        {
            Campos.Clear();
        }

        public override bool PodeVoltar()
        {
            // Going back is refused, and this panel's own code returns to the previous panel only
            // in F2Method.
            return false;
        }

        public override void Dispose()
        {
        }

        public override string Titulo
        {
            get { return "Quebra da continuidade do encerrante"; }
        }
    }

    /// <summary>
    /// Event published by EmitirCuponsAbastecimentosPendentes, carrying only the nozzle number
    /// taken from the discontinuity action.
    /// </summary>
    public class AntesRegistrarDescontinuidadeEncerrante
    {
        public AntesRegistrarDescontinuidadeEncerrante(int numeroBico)
        {
            NumeroBico = numeroBico;
        }

        public int NumeroBico { get; }
    }
}
