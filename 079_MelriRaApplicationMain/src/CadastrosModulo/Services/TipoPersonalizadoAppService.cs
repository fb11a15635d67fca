/*
 * Create, update and activate/deactivate service for custom types, built on
 * CrudAtivarDesativarAppService. It passes the custom-type read and write repositories to the base
 * class and overrides its conversion hooks: Morfar turns a DTO into the entity, and the two
 * Projetar overloads turn one entity or a list back into DTOs. Each conversion delegates to
 * TipoPersonalizadoProjection.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using MelriRa.Application.Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
    using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using System.Collections.Generic;

    public class TipoPersonalizadoAppService : CrudAtivarDesativarAppService<TipoPersonalizado, TipoPersonalizadoDto>, ITipoPersonalizadoAppService
    {
        public TipoPersonalizadoAppService(IRepositoryRead<TipoPersonalizado> tipoPersonalizadoRepositoryRead,
                                           IRepositoryWrite<TipoPersonalizado> tipoPersonalizadoRepositoryWrite)
            : base(tipoPersonalizadoRepositoryRead, tipoPersonalizadoRepositoryWrite)
        {
        }

        protected override TipoPersonalizado Morfar(TipoPersonalizadoDto dto)
        {
            // Conversion is delegated entirely to the projection, so mapping changes belong there.
            return TipoPersonalizadoProjection.Morfar(dto);
        }

        protected override TipoPersonalizadoDto Projetar(TipoPersonalizado objeto)
        {
            return TipoPersonalizadoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// List overload of Projetar, delegating to the projection's collection mapping.
        /// </summary>
        protected override IEnumerable<TipoPersonalizadoDto> Projetar(IEnumerable<TipoPersonalizado> lista)
        {
            return TipoPersonalizadoProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
