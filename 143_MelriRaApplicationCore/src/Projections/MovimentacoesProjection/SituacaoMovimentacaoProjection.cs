/*
 * Converts movement status values to DTOs and back. The DTO copies the code, description, colour
 * and command description. The reverse direction uses only Codigo, looking the status up through
 * SituacoesMovimentacao.ObterPorCodigo, so any other values in the DTO are discarded.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class SituacaoMovimentacaoProjection
    {
        /// <summary>
        /// Properties are read without a null check, so a null status throws
        /// NullReferenceException.
        /// </summary>
        public static SituacaoMovimentacaoDto ProjectedAsDto(this SituacaoMovimentacao situacaoMovimentacao)
        {
            return new SituacaoMovimentacaoDto
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao,
                Cor = situacaoMovimentacao.Cor,
                DescricaoComando = situacaoMovimentacao.DescricaoComando
            };
        }

        public static IEnumerable<SituacaoMovimentacaoDto> ProjectedAsCollectionDto(this IEnumerable<SituacaoMovimentacao> situacoesMovimentacao)
        {
            var objetos = situacoesMovimentacao.ToListEmptyWhenNull(); ;

            if (!objetos.Any())
            {
                // Empty or null input yields an empty sequence, not null.
                return Enumerable.Empty<SituacaoMovimentacaoDto>();
            }

            return objetos.Select(x => ProjectedAsDto(x));
        }

        public static SituacaoMovimentacao Morfar(this SituacaoMovimentacaoDto situacaoMovimentacaoDto)
        {
            return Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(situacaoMovimentacaoDto.Codigo);
        }
    }
}
