/*
 * Maps Deficiencia domain entities to DeficienciaDto and back as extension methods. A null entity
 * becomes a DeficienciaDtoNull object instead of null, and the reverse direction rebuilds the
 * entity from its code alone through a factory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class DeficienciaProjection
    {
        public static DeficienciaDto ProjectedAsDto(this Deficiencia deficiencia)
        {
            return HelperObject.IsNull(deficiencia) ? (new DeficienciaDtoNull()) : (new DeficienciaDto
            {
                Codigo = deficiencia.Codigo,
                Descricao = deficiencia.Descricao
            });
        }

        /// <summary>
        /// Only Codigo is handed to DeficienciaFactory; the DTO's Descricao is never read, so the
        /// entity gets whatever description the factory assigns.
        /// </summary>
        public static Deficiencia Morfar(this DeficienciaDto deficienciaDto)
        {
            return FluentFactory<DeficienciaFactory>
                .Init()
                .Criar(deficienciaDto.Codigo);
        }
    }
}
