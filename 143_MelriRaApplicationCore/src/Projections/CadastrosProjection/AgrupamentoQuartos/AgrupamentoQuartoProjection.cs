/*
 * Converts room groupings (AgrupamentoQuarto) to AgrupamentoQuartoDto and back. Nested price
 * periods go to PeriodoPrecoQuartoProjection, and linked products and services go to the
 * ProdutosServicos projection. ProjectedAsDto copies the description, linked rooms, weekday flags,
 * portal code and minimum stay, and ProjectedAsCollectionDto applies it to each element. Morfar
 * works the other way through AgrupamentoQuartoFactory. The two directions do not mirror each
 * other: the company reference and the product/service list are not read from the DTO and must be
 * supplied by the caller of Morfar.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.AgrupamentoQuartos
{
    public static class AgrupamentoQuartoProjection
    {
        public static AgrupamentoQuartoDto ProjectedAsDto(this AgrupamentoQuarto agrupamentoQuarto)
        {
            // A null entity is projected as an AgrupamentoQuartoDtoNull instance rather than null.
            if (HelperObject.IsNull(agrupamentoQuarto))
                return new AgrupamentoQuartoDtoNull();

            // The filled DTO and the source entity are both passed to
            // EntityProjection.ProjectedAsDto, and its result is cast back to
            // AgrupamentoQuartoDto. Itens comes from the entity's GetProdutoServicoEmpresa, and
            // PeriodosPrecos recurses into each period, which in turn projects its per-guest
            // prices.
            return (AgrupamentoQuartoDto)EntityProjection.ProjectedAsDto(new AgrupamentoQuartoDto
            {
                Descricao = HelperString.ToStringEmptyWhenNull(agrupamentoQuarto.Descricao),
                QuartosVinculados = HelperIEnumerable.ToListEmptyWhenNull(agrupamentoQuarto.Quartos),
                PeriodosPrecos = agrupamentoQuarto.PeriodoPrecoQuartos.ProjectedAsCollectionDto(),
                Segunda = agrupamentoQuarto.Segunda,
                Terca = agrupamentoQuarto.Terca,
                Quarta = agrupamentoQuarto.Quarta,
                Quinta = agrupamentoQuarto.Quinta,
                Sexta = agrupamentoQuarto.Sexta,
                Sabado = agrupamentoQuarto.Sabado,
                Domingo = agrupamentoQuarto.Domingo,
                CodigoQuartoPortalHunit = HelperString.ToStringEmptyWhenNull(agrupamentoQuarto.CodigoQuartoPortalHunit),
                EstadiaMinima = agrupamentoQuarto.EstadiaMinima,
                Itens = agrupamentoQuarto.GetProdutoServicoEmpresa().ProjectedAsCollectionDto(),
            }, agrupamentoQuarto);
        }

        public static IEnumerable<AgrupamentoQuartoDto> ProjectedAsCollectionDto(this IEnumerable<AgrupamentoQuarto> agrupamentos)
        {
            var agrupamentoQuartos = agrupamentos.ToListEmptyWhenNull();
            // An empty input returns an empty sequence of the null-object DTO type, which converts
            // to IEnumerable<AgrupamentoQuartoDto> through covariance.
            if (!agrupamentoQuartos.Any())
                return Enumerable.Empty<AgrupamentoQuartoDtoNull>();

            // Select is deferred, so each element is projected only when the result is enumerated,
            // and a null element becomes an AgrupamentoQuartoDtoNull.
            return agrupamentoQuartos.Select(ProjectedAsDto);
        }

        public static AgrupamentoQuarto Morfar(this AgrupamentoQuartoDto agrupamentoQuartoDto, string empresaReferencia, IEnumerable<ProdutoServicoEmpresa> produtosServicoEmpresa)
        {
            // A null-object DTO maps back to a null entity. Otherwise every field is set on the
            // fluent factory before Criar builds the aggregate. empresaReferencia is passed down
            // to each price period, and the DTO's Itens is not read; the produtosServicoEmpresa
            // argument is used instead.
            return agrupamentoQuartoDto.Is<AgrupamentoQuartoDtoNull>()
                ? default(AgrupamentoQuarto)
                : FluentFactory<AgrupamentoQuartoFactory>.Init()
                        .SetarId(agrupamentoQuartoDto.Id)
                        .SetarAtivo(agrupamentoQuartoDto.Ativo)
                        .SetarVersao(agrupamentoQuartoDto.Versao)
                        .SetarEmpresaReferencia(empresaReferencia)
                        .SetarDescricao(agrupamentoQuartoDto.Descricao)
                        .SetarQuartos(agrupamentoQuartoDto.QuartosVinculados.ToListEmptyWhenNull())
                        .SetarPeriodoPrecos(agrupamentoQuartoDto.PeriodosPrecos.MorfarCollection(empresaReferencia))
                        .SetarSegunda(agrupamentoQuartoDto.Segunda)
                        .SetarTerca(agrupamentoQuartoDto.Terca)
                        .SetarQuarta(agrupamentoQuartoDto.Quarta)
                        .SetarQuinta(agrupamentoQuartoDto.Quinta)
                        .SetarSexta(agrupamentoQuartoDto.Sexta)
                        .SetarSabado(agrupamentoQuartoDto.Sabado)
                        .SetarDomingo(agrupamentoQuartoDto.Domingo)
                        .SetarCodigoQuartoPortalHunit(agrupamentoQuartoDto.CodigoQuartoPortalHunit)
                        .SetarEstadiaMinima(agrupamentoQuartoDto.EstadiaMinima)
                        .SetarProdutosServicoEmpresa(produtosServicoEmpresa)
                    .Criar();
        }
    }
}
