/*
 * Federal taxation service built on CrudAppService: the base class supplies the operations, and
 * this class only provides the conversions between TributacaoFederal and its DTO, all delegated to
 * TributacaoFederalProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TributacaoFederalAppService : CrudAppService<TributacaoFederal, TributacaoFederalDto>, ITributacaoFederalAppService
    {
        /// <summary>
        /// Takes the dedicated federal read repository rather than a generic IRepositoryRead, and
        /// hands both repositories straight to the base class.
        /// </summary>
        public TributacaoFederalAppService(ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead, IRepositoryWrite<TributacaoFederal> tributacaoFederalRepositoryWrite)
            : base(tributacaoFederalRepositoryRead, tributacaoFederalRepositoryWrite)
        {

        }

        /// <summary>
        /// Base-class hook that builds the entity from an incoming DTO.
        /// </summary>
        protected override TributacaoFederal Morfar(TributacaoFederalDto dto)
        {
            return TributacaoFederalProjection.Morfar(dto);
        }

        protected override TributacaoFederalDto Projetar(TributacaoFederal objeto)
        {
            return TributacaoFederalProjection.ProjectedAsDto(objeto);
        }
        /// <summary>
        /// Collection overload, projecting a whole sequence of entities through the projection's
        /// list method.
        /// </summary>
        protected override IEnumerable<TributacaoFederalDto> Projetar(IEnumerable<TributacaoFederal> lista)
        {
            return TributacaoFederalProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
