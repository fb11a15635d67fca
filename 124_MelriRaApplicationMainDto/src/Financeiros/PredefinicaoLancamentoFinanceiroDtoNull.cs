/*
 * PredefinicaoLancamentoFinanceiroDtoNull overrides the getters of
 * PredefinicaoLancamentoFinanceiroDto to return fixed empty or default values. Its PlanoConta and
 * CentroCusto getters return new PlanoContaDtoNull and CentroCustoDtoNull objects, so callers can
 * reach nested members without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;

namespace MelriRa.Application.Main.Dto.Financeiros
{
    public class PredefinicaoLancamentoFinanceiroDtoNull : PredefinicaoLancamentoFinanceiroDto
    {
        public override string Descricao { get { return string.Empty; } }
        public override string Observacao { get { return string.Empty; } }
        /// <summary>
        /// Each read builds a new instance, so two reads never return the same reference.
        /// </summary>
        public override PlanoContaDto PlanoConta { get { return new PlanoContaDtoNull(); } }
        public override CentroCustoDto CentroCusto { get { return new CentroCustoDtoNull(); } }
        /// <summary>
        /// Unlike the other members, both collections keep working setters backed by this class's
        /// own fields, so an assigned sequence is returned as given.
        /// </summary>
        public override IEnumerable<PlanoContaDto> PlanosConta { get => planos; set => planos = value; }
        public override IEnumerable<CentroCustoDto> CentrosCusto { get => centroCustos; set => centroCustos = value; }
        public override int CreditoDebito { get { return default; } }
        public override string Id { get { return string.Empty; } }
        public override bool Ativo { get { return default; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override string ToText { get { return string.Empty; } }

        /// <summary>
        /// Empty sequences of the null subtypes fit these fields because IEnumerable&lt;T&gt; is
        /// covariant, and enumerating them yields no items.
        /// </summary>
        IEnumerable<PlanoContaDto> planos = Enumerable.Empty<PlanoContaDtoNull>();
        IEnumerable<CentroCustoDto> centroCustos = Enumerable.Empty<CentroCustoDtoNull>();
    }
}
