/*
 * Services contract types (TipoContrato) with the create, read, update and activate/deactivate
 * flow inherited from CrudAtivarDesativarAppService. This class only supplies the conversions that
 * the base flow calls, and it delegates each one to TipoContratoProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposContrato;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class TipoContratoAppService : CrudAtivarDesativarAppService<TipoContrato, TipoContratoDto>,ITipoContratoAppService
    {
        public TipoContratoAppService(
            IRepositoryRead<TipoContrato> tipoContratoRepositoryRead,
            IRepositoryWrite<TipoContrato> tipoContratoRepositoryWrite)
            : base(
                tipoContratoRepositoryRead, 
                tipoContratoRepositoryWrite)
        {
        }

        /// <summary>
        /// The base class calls this to turn an incoming DTO into an entity before writing it.
        /// </summary>
        protected override TipoContrato Morfar(TipoContratoDto dto)
        {
            return TipoContratoProjection.Morfar(dto);
        }

        protected override TipoContratoDto Projetar(TipoContrato objeto)
        {
            return TipoContratoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// This overload handles whole lists, so a collection result is projected in one call
        /// rather than item by item.
        /// </summary>
        protected override IEnumerable<TipoContratoDto> Projetar(IEnumerable<TipoContrato> lista)
        {
            return TipoContratoProjection.ProjectedAsCollectionDto(lista);
        }   
    }
}
