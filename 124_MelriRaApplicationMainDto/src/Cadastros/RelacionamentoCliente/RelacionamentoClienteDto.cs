/*
 * Holds one person's relationship snapshot: the person, related collections (product history,
 * receivable and payable installments, appointments, credits, contracts and movements), summed
 * monetary amounts and a date range. Every collection starts as an empty sequence and Pessoa
 * starts as a PessoaDtoNull instance, so readers can enumerate or read without null checks unless
 * a setter assigns null. The class only stores values. Nothing here computes totals from the
 * collections or checks that DataInicial is not after DataFinal; whoever fills it must keep these
 * consistent.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente
{
    public class RelacionamentoClienteDto
    {
		/// <summary>
		/// Defaults to the PessoaDtoNull subtype rather than null, so member access works on a
		/// fresh instance.
		/// </summary>
		public PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        /// <summary>
        /// Enumerable.Empty returns a shared, read-only empty sequence. A caller that needs to add
        /// items must assign a new collection.
        /// </summary>
        public IEnumerable<PessoaDto> ClientesDeixaramComprar { get; set; } = Enumerable.Empty<PessoaDto>();
        public IEnumerable<HistoricoAcumuladoProdutoDto> HistoricoAcumuladoProduto { get; set; } = Enumerable.Empty<HistoricoAcumuladoProdutoDto>();
        public IEnumerable<HistoricoParcelaDto> HistoricoRecebimentos { get; set; } = Enumerable.Empty<HistoricoParcelaDto>();
        public IEnumerable<HistoricoParcelaDto> HistoricoPagamentos { get; set; } = Enumerable.Empty<HistoricoParcelaDto>();
        public IEnumerable<AgendamentoDto> Agendamentos { get; set; } = Enumerable.Empty<AgendamentoDto>();
        public IEnumerable<ItemCreditoDebitoClienteDto> Creditos { get; set; } = Enumerable.Empty<ItemCreditoDebitoClienteDto>();
        public IEnumerable<GestaoContratoDto> Contratos { get; set; } = Enumerable.Empty<GestaoContratoDto>();
        public IEnumerable<HistoricoMovimentacaoPessoaDto> HistoricoMovimentacoes { get; set; } = Enumerable.Empty<HistoricoMovimentacaoPessoaDto>();
        /// <summary>
        /// These decimal totals default to zero and are set by the code that fills this object.
        /// </summary>
        public decimal ValorRecebido { get; set; }
        public decimal ValorReceberCorrigido { get; set; }
        public decimal ValorReceber { get; set; }
        public decimal ValorAtrasado { get; set; }
        public decimal LimiteCredito { get; set; }
        public decimal SaldoLimiteCredito { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorPagar { get; set; }
        public decimal ValorPagarAtrasado { get; set; }
        /// <summary>
        /// DataInicial and DataFinal default to DateTime.MinValue when they are not set.
        /// </summary>
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
	}
}
