/*
 * Wraps a TerminalPosViewModel held in T, forwarding it the emitter and right-hand selector. It
 * mirrors the inner item's transactions and amount, and also confirms each received amount on the
 * left totalization panel.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
	public class TerminalPosRestauranteViewModel : ItemPagamentoRestaurante<TerminalPosRestauranteViewModel, TerminalPosViewModel>, ITerminalPos
    {
        #region Methods

        public TerminalPosRestauranteViewModel ComEmissorService(IEmissorService emissorService)
        {
            T = T.ComEmissorService(emissorService);
            return this;
        }

        public override TerminalPosRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            T = T.ComSeletorDireito(SeletorDireito);
            return this;
        }

        public void AdicionarPagamentoTransacao(PagamentoTransacaoDto pagamentoTransacao)
        {
            T.AdicionarPagamentoTransacao(pagamentoTransacao);
            // Runs after the inner item has added and recorded the transaction, reporting its
            // value to the left panel together with this wrapper and false.
            SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>().ConfirmarValorRecebido(pagamentoTransacao.Valor, this, false);

            // Takes the inner item's Valor after the transaction was added, so the wrapper and the
            // inner item show the same amount.
            Valor = T.Valor;
        }
        #endregion

        #region IProperties

        /// <summary>
        /// Returns the inner item's list, so it reflects every transaction T records.
        /// </summary>
        public IList<PagamentoTransacaoDto> PagamentosTransacoes => T.PagamentosTransacoes;
        #endregion
    }
}
