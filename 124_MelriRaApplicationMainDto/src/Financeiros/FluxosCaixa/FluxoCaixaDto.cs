/*
 * Three data carriers share a base class holding ContaId, IdEmpresa, a DataInicial/DataFinal pair
 * and a Consolidado flag. FluxoCaixaDto and SaldoContaAnualDto each extend that base with their
 * own collections and amounts. No member computes anything, so every value comes from whoever
 * fills the object. Strings start empty, collections start as empty sequences and dates start at
 * DateTime.MinValue, so a new instance can be read and enumerated without null checks until a
 * caller assigns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa
{
    public class FluxoCaixaBaseDto
    {
        public string ContaId { get => contaId; set => contaId = value; }

        public string IdEmpresa { get => idEmpresa; set => idEmpresa = value; }

        /// <summary>
        /// An unset range reads back as DateTime.MinValue for both ends, not as null.
        /// </summary>
        public DateTime DataInicial { get; set; } = DateTime.MinValue;

        public DateTime DataFinal { get; set; } = DateTime.MinValue;

        public bool Consolidado { get; set; }

        /// <summary>
        /// These fields start empty so ContaId and IdEmpresa read as "" on a new instance, and the
        /// setters store any value, null included, unchanged.
        /// </summary>
        string contaId = string.Empty;
        string idEmpresa = string.Empty;
    }

    public class FluxoCaixaDto : FluxoCaixaBaseDto
    {
        public DateTime DataSaldoAnterior { get; set; } = DateTime.MinValue;

        public decimal Saldo { get; set; }

        public IEnumerable<FluxoCaixaItemDto> Itens { get => itens; set => itens = value; }

        public IEnumerable<FluxoCaixaItemDto> ItensPendentes { get => itensPendentes; set => itensPendentes = value; }

        public decimal ValorAtrasoPagar { get; set; }

        public decimal ValorAtrasoPagarCorrigido { get; set; }

        public decimal ValorAtrasoReceber { get; set; }

        public decimal ValorAtrasoReceberCorrigido { get; set; }

        public decimal ValorChequeEmitidoPreDatado { get; set; }

        public decimal ValorChequeRecebidoPreDatado { get; set; }

        /// <summary>
        /// Empty sequences let Itens and ItensPendentes be enumerated on a new instance; an
        /// assigned sequence is stored as given, null included.
        /// </summary>
        IEnumerable<FluxoCaixaItemDto> itens = Enumerable.Empty<FluxoCaixaItemDto>();
        IEnumerable<FluxoCaixaItemDto> itensPendentes = Enumerable.Empty<FluxoCaixaItemDto>();
    }

    /// <summary>
    /// Carries the same two item collections as FluxoCaixaDto but no Saldo or amounts, and adds
    /// SaldosContas and Totais, the latter typed from the Balancetes namespace.
    /// </summary>
    public class SaldoContaAnualDto : FluxoCaixaBaseDto
    {
        public IEnumerable<FluxoCaixaItemDto> ItensPendentes { get => itensPendentes; set => itensPendentes = value; }
        public IEnumerable<FluxoCaixaItemDto> Itens { get => itens; set => itens = value; }
        public IEnumerable<SaldoContaAnualItemDto> SaldosContas { get => saldosContas; set => saldosContas = value; }

        public IEnumerable<Balancetes.TotalizacaoItemAnualDto> Totais { get => totais; set => totais = value; }

        IEnumerable<FluxoCaixaItemDto> itensPendentes = Enumerable.Empty<FluxoCaixaItemDto>();
        IEnumerable<FluxoCaixaItemDto> itens = Enumerable.Empty<FluxoCaixaItemDto>();
        IEnumerable<SaldoContaAnualItemDto> saldosContas = Enumerable.Empty<SaldoContaAnualItemDto>();
        IEnumerable<Balancetes.TotalizacaoItemAnualDto> totais = Enumerable.Empty<Balancetes.TotalizacaoItemAnualDto>();
    }
}
