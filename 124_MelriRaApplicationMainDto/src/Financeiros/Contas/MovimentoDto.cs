/*
 * Holds one account movement for display: date, history text, credit flag, amounts, running
 * balance, linked account plan, cost centre and person, plus reversal and reconciliation flags.
 * NullGuard rejects nulls, so the reference properties start as empty strings or their matching
 * Null objects. HistoricoToText derives the displayed history from Historico, Descricao and
 * Documento.
 */
using System;
using System.Collections.Generic;
using NullGuard;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    [NullGuard(ValidationFlags.All)]
    public class MovimentoDto
    {
        public virtual string Id { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to the moment the object is built, not to DateTime.MinValue as the other DTOs
        /// here do.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.Now;
        public virtual string Historico { get; set; } = string.Empty;

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual bool Credito { get; set; } = true;

        public virtual decimal Valor { get; set; } = decimal.Zero;

        /// <summary>
        /// Stored on its own and not computed from Valor, so callers must keep the two consistent.
        /// </summary>
        public virtual decimal ValorAbsoluto { get; set; } = decimal.Zero;

        public virtual string NomeEmpresa { get; set; } = string.Empty;
        public virtual string DescricaoConta { get; set; } = string.Empty;

        public virtual PlanoContaDto PlanoConta { get; set; } = new PlanoContaDtoNull();

        public virtual CentroCustoDto CentroCusto { get; set; } = new CentroCustoDtoNull();

        public virtual bool IsLancamentoManual { get; set; }

        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();

        public virtual string Especie { get; set; } = string.Empty;
        public virtual string Documento { get; set; } = string.Empty;

        public virtual decimal Saldo { get; set; } = decimal.Zero;

        public virtual bool IsEstorno { get; set; }

        public virtual string ReferenciaLancamentoOrigem { get; set; } = string.Empty;

        public virtual bool Conciliado { get; set; } = false;

        public virtual IEnumerable<string> HistoricosToText { get; set; } = new List<string>();
        public virtual string HistoricoToText
        {
            get
            {
                // The match is ordinal and case-sensitive. Example: Historico "Lançamento manual",
                // Descricao "Aluguel", Documento "45" gives "Lançamento manual - Aluguel Doc.:
                // 45"; any other Historico is returned unchanged.
                if (Historico.Contains("Lançamento manual"))
                    return $"{Historico} - {this.Descricao} Doc.: {this.Documento}";

                return Historico;
            }
        }
    }
}
