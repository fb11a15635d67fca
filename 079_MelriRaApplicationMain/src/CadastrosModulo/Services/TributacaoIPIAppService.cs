/*
 * IPI taxation service on CrudAppService: the base class supplies the operations over a generic
 * read repository and a write repository, while these overrides map TributacaoIPI entities and
 * TributacaoIpiDto objects through TributacaoIPIProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TributacaoIPIAppService : CrudAppService<TributacaoIPI, TributacaoIpiDto>, ITributacaoIPIAppService
    {
        public TributacaoIPIAppService(IRepositoryRead<TributacaoIPI> tributacaoIpiRepositoryRead, IRepositoryWrite<TributacaoIPI> tributacaoIpiRepositoryWrite)
            : base(tributacaoIpiRepositoryRead, tributacaoIpiRepositoryWrite)
        {

        }

        /// <summary>
        /// Base-class hook turning a DTO into an entity before it is handed to the repositories.
        /// </summary>
        protected override TributacaoIPI Morfar(TributacaoIpiDto dto)
        {
            return TributacaoIPIProjection.Morfar(dto);
        }

        /// <summary>
        /// Single-entity projection back to a DTO.
        /// </summary>
        protected override TributacaoIpiDto Projetar(TributacaoIPI objeto)
        {
            return TributacaoIPIProjection.ProjectedAsDto(objeto);
        }
        /// <summary>
        /// Collection projection for several entities at once.
        /// </summary>
        protected override IEnumerable<TributacaoIpiDto> Projetar(IEnumerable<TributacaoIPI> lista)
        {
            return TributacaoIPIProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
