/*
 * Read-only panel that lists NFC-e transmitted after off-line contingency emission. Callers must
 * call SetarResumo before Load, because Load wraps the stored list in a single list field. UnLoad
 * empties that list, so the call order SetarResumo, Load, UnLoad is needed. F2, labelled Sair,
 * closes the panel instead of going back.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;

using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelResumoNfceEmitidaEmContingencia : PainelInteracao<PainelResumoNfceEmitidaEmContingencia>
    {
        private Lista<ResumoNfceTransmitidaDto> _resumo;
        public PainelResumoNfceEmitidaEmContingencia()
        {
        }

        public PainelResumoNfceEmitidaEmContingencia(Seletor<IPainel> seletor)
            : base(seletor)
        {
        }

        public override void Load()
        {
            // The overridden Limpar clears the base state and then the fields, so repeated loads
            // never stack a second list field.
            Limpar();

            Campos.Add(ItemInteracaoBase<ItemInteracaoListaResumoNfceEmitidaEmContingencia, Lista<ResumoNfceTransmitidaDto>>.Criar().ComDescricao("NFC-e's transmitidas").ComValor(_resumo).Build());
        }

        protected override void Limpar()
        {
            base.Limpar();
            Campos.Clear();
        }

        public override void UnLoad()
        {
            // This clears the list the field was showing; a later SetarResumo creates a new list
            // and does not reuse this one.
            _resumo.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        public override string DescricaoDoBotao => "Sair";

        protected override void F2Method()
        {
            // Fechar is used here rather than Voltar, which the other panels call after their
            // action.
            Seletor.Fechar();
        }

        public override string Titulo => "Resumo de NFC-e's emitidas em contingência Off-line";

        /// <summary>
        /// Replaces the stored list with a new one holding these items; the field shows it only
        /// after the next Load.
        /// </summary>
        public void SetarResumo(IEnumerable<ResumoNfceTransmitidaDto> resumo)
        {
            _resumo = new Lista<ResumoNfceTransmitidaDto>();
            _resumo.Adicionar(resumo);
        }
    }
}
