/*
 * Null object for an industry quote. Number, Total and Versao read as zero, dates as MinValue and
 * text as empty, and every collection is an empty sequence. Callers can read any member without
 * null checks.
 */
namespace MelriRa.Application.Main.Dto.Industrias.Orcamentos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Movimentacoes;

    public class OrcamentoIndustriaDtoNull : OrcamentoIndustriaDto
    {
        public override long Numero => 0;

        public override DateTime DataHoraEmissao => DateTime.MinValue;

        public override DateTime DataHoraValidade => DateTime.MinValue;

        /// <summary>
        /// Creates a new PessoaDtoNull on every read, so two reads return distinct instances.
        /// </summary>
        public override PessoaDto Pessoa => new PessoaDtoNull();

        public override string Observacao => string.Empty;

        public override IEnumerable<ItemOrcamentoIndustriaDto> Itens => Enumerable.Empty<ItemOrcamentoIndustriaDto>();

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override string ToText => string.Empty;

        /// <summary>
        /// An empty sequence of the null subtype. IEnumerable covariance lets it be returned as the
        /// base element type.
        /// </summary>
        public override IEnumerable<HistoricoOrcamentoIndustriaDto> Historicos => Enumerable.Empty<HistoricoOrcamentoIndustriaDtoNull>();

        /// <summary>
        /// Each read returns a fresh default SituacaoMovimentacaoDto, not a null-object subtype.
        /// </summary>
        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        /// <summary>
        /// Gives no available statuses, so callers iterating it do nothing.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis => Enumerable.Empty<SituacaoMovimentacaoDto>();

        public override decimal Total => 0.0m;
    }
}
