/*
 * Maps the IS taxation record to and from its DTO with the same fields as the IBS/CBS record, and
 * rebuilds the entity through TributacaoIsFactory using the company's issuing state. Projection
 * always returns a DTO, TributacaoIsDtoNull for a null entity, while Morfar returns null for that
 * null-object DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria
{
    public static class TributacaoIsProjection
    {
        public static TributacaoIsDto ProjectedAsDto(this TributacaoIs tributacaoIs)
        {
            if (!tributacaoIs.IsNull())
                return (TributacaoIsDto)EntityProjection.ProjectedAsDto(new TributacaoIsDto()
                {
                    Descricao = tributacaoIs.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    UfTributacoes = tributacaoIs.UfsTributacao.ProjectedAsCollectionDto().ToListEmptyWhenNull(),
                    UFEmitente = tributacaoIs.Uf.ProjectedAsDto(),
                }, tributacaoIs);
            return new TributacaoIsDtoNull();
        }

        public static IEnumerable<TributacaoIsDto> ProjectedAsCollectionDto(this IEnumerable<TributacaoIs> tributacaoIs)
        {
            // Null input becomes an empty list, and the result is then an empty
            // List<TributacaoIsDtoNull> rather than a Select; a non-empty result is deferred and
            // re-projects each item every time it is enumerated.
            var lista = tributacaoIs.ToListEmptyWhenNull();
            if (lista.Any())
                return lista.Select(x => x.ProjectedAsDto());
            return new List<TributacaoIsDtoNull>();
        }

        public static TributacaoIs Morfar(this TributacaoIsDto tributacaoIsDto, Pessoa empresa)
        {
            if (!tributacaoIsDto.Is<TributacaoIsDtoNull>())
            {
                // Id, Ativo and Versao are copied from the DTO so the rebuilt entity keeps its
                // identity and version, and each state row receives the company's state IBGE code.
                return FluentFactory<TributacaoIsFactory>.Init()
                    .SetarId(tributacaoIsDto.Id)
                    .SetarAtivo(tributacaoIsDto.Ativo)
                    .SetarVersao(tributacaoIsDto.Versao)
                    .SetarDescricao(tributacaoIsDto.Descricao)
                    .AdicionarUfTributacoes(tributacaoIsDto.UfTributacoes
                        .MorfarCollection(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge))
                    .Criar();
            }
            return null;
        }
    }
}
