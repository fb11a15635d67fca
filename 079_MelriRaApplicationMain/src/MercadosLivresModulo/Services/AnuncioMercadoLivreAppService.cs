/*
 * Serves ads per company on top of the generic company CRUD service. It gives the base class its
 * conversions between Anuncio entities and AnuncioDto objects, all through AnuncioProjection. When
 * a DTO becomes an entity, the company Id is taken from the calling user's identity, not from the
 * DTO. AtualizarDto rereads the stored ad and returns its projection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MercadosLivresProjection;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.MercadosLivresModulo.Services
{
    public class AnuncioMercadoLivreAppService : CrudEmpresaAppService<Anuncio, AnuncioDto>, IAnuncioMercadoLivreAppService
    {
        /// <summary>
        /// A second reference to the same read repository that goes to the base class, kept here
        /// for AtualizarDto.
        /// </summary>
        private readonly IRepositoryRead<Anuncio> _repositoryRead;

        public AnuncioMercadoLivreAppService(IRepositoryRead<Anuncio> repositoryRead, IRepositoryWrite<Anuncio> repositoryWrite) : base(repositoryRead, repositoryWrite)
        {
            _repositoryRead = repositoryRead;
        }

        protected override Anuncio Morfar(AnuncioDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var anuncio = AnuncioProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            return anuncio;
        }
            
        protected override AnuncioDto Projetar(Anuncio internacao)
        {
            var dto = AnuncioProjection.ProjectedAsDto(internacao);

            return dto;
        }

        protected override IEnumerable<AnuncioDto> Projetar(IEnumerable<Anuncio> lista)
        {
            var dtos = AnuncioProjection.ProjectedAsCollectionDto(lista);

            return dtos;
        }

        /// <summary>
        /// Only dto.Id is read, to find the stored ad. The result is the projection of what is
        /// stored, not of the incoming DTO, and nothing is written back.
        /// </summary>
        public async Task<AnuncioDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, AnuncioDto dto)
        {
            var anuncio = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            return await Task
                .Factory
                .StartNew(() => AnuncioProjection.ProjectedAsDto(anuncio));
        }
    }
}
