/*
 * Maps an IBS/CBS taxation record to and from its DTO, together with its per-state rows, which
 * UFTributacaoReformaTributariaProjection handles. Going out, the description is cleaned of
 * non-printable characters and the state rows are projected into a list. Coming back, Morfar
 * rebuilds the entity through a fluent factory and needs a company whose main national address
 * supplies the issuing state's IBGE code.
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
    public static class TributacaoIbsCbsProjection
    {
        public static TributacaoIbsCbsDto ProjectedAsDto(this TributacaoIbsCbs tributacaoIbsCbs)
        {
            // The new DTO and the entity both go to EntityProjection, and its result is cast back
            // to TributacaoIbsCbsDto.
            if (!tributacaoIbsCbs.IsNull())
                return (TributacaoIbsCbsDto)EntityProjection.ProjectedAsDto(new TributacaoIbsCbsDto()
                {
                    Descricao = tributacaoIbsCbs.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    UfTributacoes = tributacaoIbsCbs.UfsTributacao.ProjectedAsCollectionDto().ToListEmptyWhenNull(),
                    UFEmitente = tributacaoIbsCbs.Uf.ProjectedAsDto(),
                }, tributacaoIbsCbs);
            return new TributacaoIbsCbsDtoNull();
        }

        public static IEnumerable<TributacaoIbsCbsDto> ProjectedAsCollectionDto(this IEnumerable<TributacaoIbsCbs> tributacaoIbsCbs)
        {
            var lista = tributacaoIbsCbs.ToListEmptyWhenNull();
            if (lista.Any())
                return lista.Select(x => x.ProjectedAsDto());
            return new List<TributacaoIbsCbsDtoNull>();
        }

        public static TributacaoIbsCbs Morfar(this TributacaoIbsCbsDto tributacaoIbsCbsDto, Pessoa empresa)
        {
            if (!tributacaoIbsCbsDto.Is<TributacaoIbsCbsDtoNull>())
            {
                // The issuing state comes from the company, not from the DTO's UFEmitente, and a
                // null anywhere in that address chain throws NullReferenceException.
                return FluentFactory<TributacaoIbsCbsFactory>.Init()
                    .SetarId(tributacaoIbsCbsDto.Id)
                    .SetarAtivo(tributacaoIbsCbsDto.Ativo)
                    .SetarVersao(tributacaoIbsCbsDto.Versao)
                    .SetarDescricao(tributacaoIbsCbsDto.Descricao)
                    .AdicionarUfTributacoes(tributacaoIbsCbsDto.UfTributacoes
                        .MorfarCollection(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge))
                    .Criar();

            }
            return null;
        }
    }
}
