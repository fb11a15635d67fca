/*
 * Provides company-scoped create, read, update and delete for Anuncio entities. The
 * CrudEmpresaAppService base runs the operations and calls these overrides to convert between
 * Anuncio and AnuncioDto through AnuncioProjection.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.ShopeesProjection;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class AnuncioShopeeAppService : CrudEmpresaAppService<Anuncio, AnuncioDto>, IAnuncioShopeeAppService
    {
        public AnuncioShopeeAppService(IRepositoryRead<Anuncio> repositoryRead, IRepositoryWrite<Anuncio> repositoryWrite) : base(repositoryRead, repositoryWrite) { }

        /// <summary>
        /// Builds the entity from the DTO and stamps it with the caller's IdEmpresa, so the record
        /// belongs to the user's company rather than to whatever the DTO carries.
        /// </summary>
        protected override Anuncio Morfar(AnuncioDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return AnuncioProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override AnuncioDto Projetar(Anuncio internacao)
        {
            return AnuncioProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<AnuncioDto> Projetar(IEnumerable<Anuncio> lista)
        {
            return AnuncioProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
