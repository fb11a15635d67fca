/*
 * Serves Custo records. It inherits its other operations from CrudEmpresaAppService and supplies
 * only the conversions between CustoDto and Custo, which go through CustoProjection and stamp new
 * entities with the caller's company id. Two helpers fill a CustoDto with the currently active
 * IncidenciaCusto records. One builds a blank DTO for a new record; the other refreshes a DTO the
 * caller already holds.
 */
using MelriRa.Application.Core.Projections.IndustriasProjection.Custos;
using MelriRa.Application.Core.Projections.IndustriasProjection.IncidenciasCusto;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    public class CustoAppService : CrudEmpresaAppService<Custo, CustoDto>, ICustoAppService
    {
        #region Variaveis
        /// <summary>
        /// Read-only source for the incidence choices; these are queried with a specification that
        /// takes no company id, so the list is not filtered by company here.
        /// </summary>
        private readonly IRepositoryRead<IncidenciaCusto> _incidenciaCustoRepositoryRead;
        #endregion
        #region Construtores
        public CustoAppService(IRepositoryRead<Custo> repositoryRead, IRepositoryWrite<Custo> repositoryWrite, IRepositoryRead<IncidenciaCusto> incidenciaCustoRepositoryRead)
            : base(repositoryRead, repositoryWrite)
        {
            _incidenciaCustoRepositoryRead = incidenciaCustoRepositoryRead;
        }
        #endregion
        /// <summary>
        /// The company id is taken from the caller's identity and passed to the projection
        /// alongside the DTO.
        /// </summary>
        protected override Custo Morfar(CustoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return CustoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override CustoDto Projetar(Custo internacao)
        {
            return CustoProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<CustoDto> Projetar(IEnumerable<Custo> lista)
        {
            return CustoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// The initializer sets only the incidence list, so the DTO carries whatever defaults
        /// CustoDto has for every other member.
        /// </summary>
        public async Task<CustoDto> ObterDto()
        {
            var incidenciasCusto = await _incidenciaCustoRepositoryRead.FindAsync(EntitySpecification<IncidenciaCusto>.Ativo());
            return new CustoDto
            {
                IncidenciasCusto = IncidenciaCustoProjection.ProjectedAsCollectionDto(incidenciasCusto)
            };
        }

        /// <summary>
        /// Overwrites any incidence list the DTO already held with the current active records and
        /// returns the same instance, leaving its other fields as the caller sent them.
        /// </summary>
        public async Task<CustoDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, CustoDto dto)
        {
            var incidenciasCusto = await _incidenciaCustoRepositoryRead.FindAsync(EntitySpecification<IncidenciaCusto>.Ativo());

            dto.IncidenciasCusto = IncidenciaCustoProjection.ProjectedAsCollectionDto(incidenciasCusto);

            return dto;
        }
    }
}
