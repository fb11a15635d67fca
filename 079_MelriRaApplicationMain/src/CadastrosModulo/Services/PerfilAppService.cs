/*
 * Maps profile DTOs to domain Perfil objects for saving, and maps Perfil objects back to DTOs that
 * carry the Sistema of the caller's company. Every projection loads that company through the
 * person repository, using the identity's IdEmpresa, and converts it to Emitente. So each call
 * needs an identity whose company can be loaded that way. Writes go through the write repository.
 * Searches go through the read repository with an active or inactive specification and return a
 * projected page.
 */
#region

using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

#endregion

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class PerfilAppService : IPerfilAppService
    {
        /// <summary>
        /// Read and write access to Perfil are split across two repositories; the person repository
        /// is used only to load the caller's company.
        /// </summary>
        private readonly IRepositoryRead<Perfil> _repositoryRead;
        private readonly IRepositoryWrite<Perfil> _repositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public PerfilAppService(IRepositoryRead<Perfil> perfilRepositoryRead,
                                IRepositoryWrite<Perfil> perfilRepositoryWrite, 
                                IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;

            _repositoryRead = perfilRepositoryRead;
            _repositoryWrite = perfilRepositoryWrite;
        }

        #region Implementation of ICrudEmpresaAppService<PerfilDto>

        public virtual async Task<PerfilDto> Adicionar(PerfilDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(PerfilDto).Name);
            // Adicionar accepts only transient DTOs, while Atualizar requires a non-transient one,
            // so a DTO cannot be sent to the wrong operation.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, typeof(PerfilDto).Name));

            var objeto = Morfar(dto); 

            // The returned DTO is projected from the same object passed to Add, not re-read from
            // the repository.
            _repositoryWrite.Add(objeto);

            // The projection, which includes a synchronous company lookup, runs inside a started
            // task that is then awaited.
            return await Task.Factory.StartNew(() => Projetar(objeto, usuarioIdentity));
        }

        public virtual async Task<PerfilDto> Atualizar(PerfilDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(PerfilDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, typeof(PerfilDto).Name));

            var objeto = Morfar(dto);

            // As with Adicionar, the result is built from the morphed object handed to Update.
            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto, usuarioIdentity));
        }

        #endregion

        #region Implementation of ICrudEmpresaAppService

        /// <summary>
        /// Without explicit paging arguments the first page of 30 items is returned; the inactive
        /// search uses the same defaults.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1,
                                                           short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<Perfil>.Ativo(), informacao, pagina, tamanho, usuarioIdentity);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1,
                                                             short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<Perfil>.Inativo(), informacao, pagina, tamanho, usuarioIdentity);
        }

        protected virtual async Task<PaginaEntityDto> Pesquisar(ISpecification<Perfil> specification, string informacao, short pagina, short tamanho, IUsuarioIdentity usuarioIdentity)
        {
            // Results are always sorted ascending, and the informacao text is passed to the
            // repository along with the specification.
            var page = await _repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Ascending, null);

            // Page metadata comes from the repository page, and its items are projected as one
            // list.
            return PaginaProjection.ProjectedAsDto(page, Projetar(page.Lista, usuarioIdentity));
        }

        private Perfil Morfar(PerfilDto dto)
        {
            return PerfilProjection.Morfar(dto);
        }

        private PerfilDto Projetar(Perfil objeto, IUsuarioIdentity usuarioIdentity)
        {
            // The identity's IdEmpresa is parsed into a reference, loaded as a person and
            // converted to Emitente; only its Sistema feeds the projection.
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)).To<Emitente>();

            return PerfilProjection.ProjectedAsDto(objeto, emitente.Sistema);
        }

        private IEnumerable<PerfilDto> Projetar(IEnumerable<Perfil> lista, IUsuarioIdentity usuarioIdentity)
        {
            // The company is looked up once for the whole list rather than once per item.
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)).To<Emitente>();

            return PerfilProjection.ProjectedAsCollectionDto(lista, emitente.Sistema);
        }

        #endregion

        #region Implementation of IAdicionarEmpresaAppService

        /// <summary>
        /// Returns a new DTO whose only filled field is Sistema, taken from the caller's company.
        /// </summary>
        public async Task<PerfilDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)).To<Emitente>();

                return new PerfilDto {Sistema = SistemaProjection.ProjectedAsDto(emitente.Sistema)};
            });
        }

        #endregion
    }
}
