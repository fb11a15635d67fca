/*
 * Null-object form of OrdemProducaoDesmontagemDto whose getters return fixed empty values: zero,
 * DateTime.MinValue, empty strings, empty sequences or a fresh object. Only the getters are
 * overridden, so a property assignment still runs the inherited setter and fills the base field,
 * but reads keep returning the fixed value. MateriasPrimas and Colaboradores are not overridden
 * and behave as in the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using NClone;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class OrdemProducaoDesmontagemDtoNull : OrdemProducaoDesmontagemDto
    {
        public override long Numero => 0;

        public override DateTime DataHoraEmissao => DateTime.MinValue;

        public override string Descricao => string.Empty;

        public override decimal Quantidade => decimal.Zero;

        public override string ProdutoDesmontadoReferencia => string.Empty;

        public override string ProdutoDesmontadoDescricao => string.Empty;

        public override string Observacao => string.Empty;

        /// <summary>
        /// Versao, Id and DataInclusao come from EntityVersaoDto, so the null object also reports
        /// an empty identity and no version.
        /// </summary>
        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override string ToText => string.Empty;

        /// <summary>
        /// Builds a new status on every read, so two reads are different objects and changes to one
        /// are lost.
        /// </summary>
        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        public override IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis => Enumerable.Empty<SituacaoMovimentacaoDto>();

        public override IEnumerable<HistoricoIndustriaDto> Historicos => Enumerable.Empty<HistoricoIndustriaDto>();

        /// <summary>
        /// Returns the Null item type, so the disassembled product also reads as empty; like
        /// Situacao, it is a fresh instance on each read.
        /// </summary>
        public override ItemEstoqueOrdemProducaoDto ProdutoDesmontado => new ItemEstoqueOrdemProducaoDtoNull();

        public override string DuracaoString => string.Empty;
    }
}
