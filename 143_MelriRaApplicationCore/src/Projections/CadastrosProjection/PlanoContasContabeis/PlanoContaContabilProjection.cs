/*
 * Maps chart-of-accounts entities to DTOs and back. ProjectedAsDto copies the account fields into
 * a new DTO, finishes it through EntityProjection, and returns a PlanoContaContabilDtoNull for a
 * null entity. The collection method applies that projection to each item. Morfar rebuilds an
 * entity through the fluent Com... chain and gives null for the null-object DTO.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.PlanoContasContabeis
{
    public static class PlanoContaContabilProjection
    {
        /// <summary>
        /// Id, Ativo and Versao are not set in the initializer. The DTO goes with the entity to
        /// EntityProjection.ProjectedAsDto, and the result is cast back with as.
        /// </summary>
        public static PlanoContaContabilDto ProjectedAsDto(this PlanoContaContabil planoContaContabil)
        {
            return
                !planoContaContabil.IsNull()
                    ? EntityProjection.ProjectedAsDto(new PlanoContaContabilDto
                    {
                        Codigo = planoContaContabil.Codigo.ToStringEmptyWhenNull(),
                        Descricao = planoContaContabil.Descricao.ToStringEmptyWhenNull(),
                        CodigoNatureza = planoContaContabil.CodigoNatureza?.Codigo ?? 0,
                        Indicador = planoContaContabil.Indicador.ToStringEmptyWhenNull(),
                        Nivel = planoContaContabil.Nivel,
                        CodigoPlanoContaReferenciado = planoContaContabil.CodigoPlanoContaReferenciado.ToStringEmptyWhenNull(),
                        Cnpj = planoContaContabil.Cnpj.ToStringEmptyWhenNull()
                    }, planoContaContabil) as PlanoContaContabilDto
                    : new PlanoContaContabilDtoNull();
        }

        public static IEnumerable<PlanoContaContabilDto> ProjectedAsCollectionDto(this IEnumerable<PlanoContaContabil> planoContasContabeis)
        {
            var planoContaContabeisEnumeravel = planoContasContabeis.ToListEmptyWhenNull();

            if (!planoContaContabeisEnumeravel.Any())
            {
                // An empty list of the null-object subtype passes as
                // IEnumerable<PlanoContaContabilDto> through covariance and holds no items.
                return new List<PlanoContaContabilDtoNull>();
            }

            // Select is deferred, so each DTO is built only when the caller enumerates the result.
            return planoContaContabeisEnumeravel.Select(ProjectedAsDto);
        }

        /// <summary>
        /// A null-object DTO becomes null rather than another null object, which is the reverse of
        /// ProjectedAsDto's handling.
        /// </summary>
        public static PlanoContaContabil Morfar(this PlanoContaContabilDto planoContaContabilDto)
        {
            return
                !planoContaContabilDto.Is<PlanoContaContabilDtoNull>()
                    ? PlanoContaContabil.Criar()
                    .ComId(planoContaContabilDto.Id)
                    .ComAtivo(planoContaContabilDto.Ativo)
                    .ComVersao(planoContaContabilDto.Versao)
                    .ComCodigo(planoContaContabilDto.Codigo)
                    .ComDescricao(planoContaContabilDto.Descricao)
                    .ComCodigoNatureza(planoContaContabilDto.CodigoNatureza)
                    .ComIndicador(planoContaContabilDto.Indicador)
                    .ComNivel(planoContaContabilDto.Nivel)
                    .ComCodigoPlanoContaReferenciado(planoContaContabilDto.CodigoPlanoContaReferenciado)
                    .ComCnpj(planoContaContabilDto.Cnpj)
                    : null;
        }
    }
}
