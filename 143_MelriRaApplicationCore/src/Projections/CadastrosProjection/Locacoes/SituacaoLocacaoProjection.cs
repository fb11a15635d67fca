/*
 * Maps rental statuses to DTOs by copying code, description and colour, and maps them back by
 * looking the code up in the SituacoesLocacoes catalogue.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Locacoes
{
    public static class SituacaoLocacaoProjection
    {
        /// <summary>
        /// There is no null check here, so a null status throws; the history projection guards
        /// SituacaoNova with ?. before calling this.
        /// </summary>
        public static SituacaoLocacaoDto ProjectedAsDto(this SituacaoLocacao situacaoLocacao)
        {
            return new SituacaoLocacaoDto
            {
                Codigo = situacaoLocacao.Codigo,
                Descricao = situacaoLocacao.Descricao,
                Cor = situacaoLocacao.Cor
            };
        }
        public static IEnumerable<SituacaoLocacaoDto> ProjectedAsCollectionDto(this IEnumerable<SituacaoLocacao> situacoesLocacao)
        {
            var listSituacaoLocacao = situacoesLocacao.ToListEmptyWhenNull();

            return !listSituacaoLocacao.Any() ? Enumerable.Empty<SituacaoLocacaoDto>() : listSituacaoLocacao.Select(x => x.ProjectedAsDto());
        }
        public static SituacaoLocacao Morfar(this SituacaoLocacaoDto situacaoLocacaoDto)
        {
            // Only Codigo is used; Descricao and Cor in the DTO are ignored, so the result
            // reflects the catalogue entry.
            return SituacoesLocacoes.ObterPorCodigo(situacaoLocacaoDto.Codigo);
        }
    }
}
