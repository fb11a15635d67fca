/*
 * Converts cost-price calculations between domain and DTO form, and carries their constituents
 * through ConstituidorProjection in both directions. A null entity becomes
 * CalculoPrecoCustoDtoNull, and Morfar returns null for that null object.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.CalculosPrecoCusto
{
    public static class CalculoPrecoCustoProjection
    {
        public static CalculoPrecoCustoDto ProjectedAsDto(this CalculoPrecoCusto calculoPrecoCusto)
        {
            // The conditional yields either the filled DTO, after it passes through the DTO
            // overload that takes the entity, or the null object. The outer cast gives both
            // branches the type CalculoPrecoCustoDto.
            return (CalculoPrecoCustoDto)(
                !HelperObject.IsNull(calculoPrecoCusto)
                    ? new CalculoPrecoCustoDto
                    {
                        Descricao = calculoPrecoCusto.Descricao.ToStringEmptyWhenNull(),
                        Constituidores = calculoPrecoCusto.Constituidores.ProjectedAsCollectionDto()
                    }.ProjectedAsDto(calculoPrecoCusto)
                    : new CalculoPrecoCustoDtoNull());
        }

        public static IEnumerable<CalculoPrecoCustoDto> ProjectedAsCollectionDto(this IEnumerable<CalculoPrecoCusto> calculosPrecoCusto)
        {
            var calculosPrecoCustoList = calculosPrecoCusto.ToListEmptyWhenNull();
            if (calculosPrecoCustoList.Any())
            {
                return calculosPrecoCustoList.Select(ProjectedAsDto);
            }
            // No items gives an empty list of the null-object type. Otherwise the Select runs
            // again on each enumeration.
            return new List<CalculoPrecoCustoDtoNull>();
        }

        public static CalculoPrecoCusto Morfar(this CalculoPrecoCustoDto calculoPrecoCustoDto)
        {
            if (!calculoPrecoCustoDto.Is<CalculoPrecoCustoDtoNull>())
            {
                return
                    FluentFactory<CalculoPrecoCustoFactory>.Init()
                        .SetarDescricao(calculoPrecoCustoDto.Descricao)
                        .SetarAtivo(calculoPrecoCustoDto.Ativo)
                        .SetarVersao(calculoPrecoCustoDto.Versao)
                        .SetarId(calculoPrecoCustoDto.Id)
                        .AdicionarConstituidores(calculoPrecoCustoDto.Constituidores.MorfarCollection())
                        .Criar();
            }
            return null;
        }
    }
}
