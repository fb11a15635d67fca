/*
 * Reads and writes EncargoSocial settings looked up by the caller's company, without a CRUD base
 * class. Salvar null-checks the DTO, converts it with the identity's company id and writes it
 * through UpdateAsync. Obter reads the company's record back, or starts from an empty DTO when
 * none is found, and then attaches the active IncidenciaEncargoSocial list in both cases.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.EncargosSocial;
using MelriRa.Application.Core.Projections.IndustriasProjection.IncidenciasEncargoSocial;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasEncargoSocial;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Threading.Tasks;
using static MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern;
using EncargoSocial = MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial.EncargoSocial;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    public class EncargoSocialAppService : IEncargoSocialAppService
    {
        #region Variaveis
        private readonly IRepositoryRead<EncargoSocial> _repositoryRead;
        /// <summary>
        /// A base write repository, used here only for UpdateAsync.
        /// </summary>
        private readonly IRepositoryBaseWrite<EncargoSocial> _repositoryWrite;
        private readonly IRepositoryRead<IncidenciaEncargoSocial> _incidenciaEncargoSocialRepositoryRead;
        #endregion

        public EncargoSocialAppService(IRepositoryRead<EncargoSocial> repositoryRead, IRepositoryBaseWrite<EncargoSocial> repositoryWrite, IRepositoryRead<IncidenciaEncargoSocial> incidenciaEncargoSocialRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _incidenciaEncargoSocialRepositoryRead = incidenciaEncargoSocialRepositoryRead;
        }

        public async Task Salvar(EncargoSocialDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Fails before any mapping or write when the DTO is null; the name reported is the DTO
            // type name, not the parameter name.
            AssertArgumentNotNull(dto, nameof(EncargoSocialDto));

            // The company id comes from the identity, so the saved entity carries the caller's
            // company id alongside the DTO's data.
            var encargoSocial = EncargoSocialProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            // Every save, first or later, goes through UpdateAsync; this class has no separate add
            // call.
            await _repositoryWrite.UpdateAsync(encargoSocial);
        }

        public async Task<EncargoSocialDto> Obter(IUsuarioIdentity usuarioIdentity)
        {
            // FindOne can yield null when the company has no record yet; the next line turns that
            // case into an empty DTO instead of projecting null.
            var encargoSocial = _repositoryRead.FindOne(EntityBaseEmpresaSpecification<EncargoSocial>.PorEmpresa(usuarioIdentity.IdEmpresa));
            var dto = HelperObject.IsNull(encargoSocial) ? new EncargoSocialDto() : EncargoSocialProjection.ProjectedAsDto(encargoSocial);

            var incidenciasEncargoSocial = await _incidenciaEncargoSocialRepositoryRead.FindAsync(EntitySpecification<IncidenciaEncargoSocial>.Ativo());

            // The incidence specification takes no company id, and the list is set whether the DTO
            // came from a stored record or was created empty.
            dto.IncidenciasEncargoSocial = IncidenciaEncargoSocialProjection.ProjectedAsCollectionDto(incidenciasEncargoSocial);

            return dto;
        }
    }
}
