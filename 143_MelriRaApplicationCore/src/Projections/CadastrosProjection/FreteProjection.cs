/*
 * Maps Frete entities to FreteDto objects and back, in the same way as the other cadastro
 * projections. A missing entity becomes a null-object DTO, and sequences are mapped item by item
 * when enumerated. Morfar rebuilds the entity with a fluent factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Fretes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class FreteProjection
    {
        public static FreteDto ProjectedAsDto(this Frete frete)
        {
            return !frete.IsNull() ?
                (FreteDto)EntityProjection.ProjectedAsDto(new FreteDto
                {
                    Descricao = frete.Descricao.ToStringEmptyWhenNull(),
                    Valor = frete.Valor
                }, frete)
                : new FreteDtoNull();
        }

        public static IEnumerable<FreteDto> ProjectedAsCollectionDto(this IEnumerable<Frete> fretes)
        {
            var listaFretes = fretes.ToListEmptyWhenNull();
            return listaFretes.Any() ? listaFretes.Select(ProjectedAsDto) : new List<FreteDtoNull>();
        }

        /// <summary>
        /// The company reference is not carried on the DTO, so it comes from the idEmpresa
        /// argument.
        /// </summary>
        public static Frete Morfar(this FreteDto freteDto, string idEmpresa)
        {
            if (!freteDto.Is<FreteDtoNull>())
            {
                return FluentFactory<FreteFactory>
                    .Init()
                    .SetarId(freteDto.Id)
                    .SetarAtivo(freteDto.Ativo)
                    .SetarVersao(freteDto.Versao)
                    .SetarDescricao(freteDto.Descricao)
                    .SetarValor(freteDto.Valor)
                    .SetarEmpresaReferencia(idEmpresa)
                    .Criar();
            }
            // The null-object DTO maps to null rather than to an entity.
            return null;
        }
    }
}
