/*
 * Converts disability-option domain objects to DTOs and back. A null domain object becomes an
 * OpcoesDeficienciaDtoNull rather than null. The reverse direction rebuilds the domain object from
 * its code alone, through a fluent factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class OpcoesDeficienciaProjection
    {
        public static OpcoesDeficienciaDto ProjectedAsDto(this OpcoesDeficiencia opcaoDeficiencia)
        {
            if (HelperObject.IsNull(opcaoDeficiencia))
                return new OpcoesDeficienciaDtoNull();

            return new OpcoesDeficienciaDto
            {
                Codigo = opcaoDeficiencia.Codigo,
                Descricao = opcaoDeficiencia.Descricao
            };
        }
        
        /// <summary>
        /// Only Codigo is handed to the factory, so the DTO's Descricao has no effect on the
        /// result. The DTO is read without a null check, so callers must pass a non-null one.
        /// </summary>
        public static OpcoesDeficiencia Morfar(this OpcoesDeficienciaDto opaoDeficienciaDto)
        {
            return FluentFactory<OpcoesDeficienciaFactory>.Init()
                .Criar(opaoDeficienciaDto.Codigo);
        }
    }
}
