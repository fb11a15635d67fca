/*
 * PIS/COFINS taxation service built on CrudAppService: the base class supplies the operations, and
 * this class only names the generic repositories and routes the conversion between entity and DTO
 * through TributacaoPISCOFINSProjection.
 */
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Resources;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TributacaoPISCOFINSAppService : CrudAppService<TributacaoPISCOFINS, TributacaoPisCofinsDto>, ITributacaoPISCOFINSAppService
    {
        /// <summary>
        /// Both repositories go straight to the base class; nothing is kept here.
        /// </summary>
        public TributacaoPISCOFINSAppService(IRepositoryRead<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryRead, IRepositoryWrite<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryWrite)
            : base(tributacaoPisCofinsRepositoryRead, tributacaoPisCofinsRepositoryWrite)
        {

        }

        /// <summary>
        /// Base-class hook that builds the entity from an incoming DTO.
        /// </summary>
        protected override TributacaoPISCOFINS Morfar(TributacaoPisCofinsDto dto)
        {
            return TributacaoPISCOFINSProjection.Morfar(dto);
        }

        /// <summary>
        /// Projects one stored entity back to a DTO.
        /// </summary>
        protected override TributacaoPisCofinsDto Projetar(TributacaoPISCOFINS objeto)
        {
            return TributacaoPISCOFINSProjection.ProjectedAsDto(objeto);
        }
        /// <summary>
        /// Projects a sequence of entities in one call.
        /// </summary>
        protected override IEnumerable<TributacaoPisCofinsDto> Projetar(IEnumerable<TributacaoPISCOFINS> lista)
        {
            return TributacaoPISCOFINSProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
