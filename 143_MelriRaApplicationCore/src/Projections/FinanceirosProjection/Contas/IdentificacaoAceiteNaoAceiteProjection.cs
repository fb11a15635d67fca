/*
 * Maps accept/not-accept identification values to dtos, substituting a null-object dto for a
 * missing value and an empty list for an empty input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class IdentificacaoAceiteNaoAceiteProjection
    {
        public static IdentificacaoAceiteNaoAceiteDto ProjectedAsDto(this IdentificacaoAceiteNaoAceite identificacaoAceiteNaoAceite)
        {
            // Codigo is copied unchanged; Descricao and Valor both pass through
            // ToStringEmptyWhenNull before reaching the dto.
            if (!identificacaoAceiteNaoAceite.IsNull())
                return new IdentificacaoAceiteNaoAceiteDto
                {
                    Codigo = identificacaoAceiteNaoAceite.Codigo,
                    Descricao = identificacaoAceiteNaoAceite.Descricao.ToStringEmptyWhenNull(),
                    Valor = identificacaoAceiteNaoAceite.Valor.ToStringEmptyWhenNull()
                };
            // A null input yields IdentificacaoAceiteNaoAceiteDtoNull, so callers always receive
            // an object.
            return new IdentificacaoAceiteNaoAceiteDtoNull();
        }

        public static IEnumerable<IdentificacaoAceiteNaoAceiteDto> ProjectedAsCollectionDto(this IEnumerable<IdentificacaoAceiteNaoAceite> identificacoes)
        {
            var identificacoesList = identificacoes.ToListEmptyWhenNull();

            // Empty input gives an empty List<IdentificacaoAceiteNaoAceiteDtoNull>; otherwise a
            // deferred Select maps each item through the projection above.
            return identificacoesList.Any() ? identificacoesList.Select(ProjectedAsDto) : new List<IdentificacaoAceiteNaoAceiteDtoNull>();
        }
    }
}
