/*
 * Stores and queries EtiquetaConfiguracao records for web and mobile callers. Web methods take a
 * DTO plus the caller's identity, morph the DTO into an entity tied to the identity's company,
 * write it and project it back. Searches build an active or inactive per-company specification,
 * hand it to the private Pesquisar and wrap the resulting page as a PaginaEntityDto. Mobile
 * methods take the company from the DTO, read every record with no company filter, and catch
 * exceptions, returning the message inside ApiData instead of throwing.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class EtiquetaConfiguracaoAppService :
        IEtiquetaConfiguracaoAppService
    {
        /// <summary>
        /// Writes go through this repository and reads through the separate read repository below;
        /// both are injected together by the constructor.
        /// </summary>
        private readonly IRepositoryWrite<EtiquetaConfiguracao> _etiquetaConfiguracaoRepositoryWrite;
        private readonly IRepositoryRead<EtiquetaConfiguracao> _etiquetaConfiguracaoRepositoryRead;

        public EtiquetaConfiguracaoAppService(IRepositoryRead<EtiquetaConfiguracao> etiquetaConfiguracaoRepositoryRead,
                                              IRepositoryWrite<EtiquetaConfiguracao> etiquetaConfiguracaoRepositoryWrite)
        {
            this._etiquetaConfiguracaoRepositoryRead = etiquetaConfiguracaoRepositoryRead;
            this._etiquetaConfiguracaoRepositoryWrite = etiquetaConfiguracaoRepositoryWrite;
        }

        /// <summary>
        /// Accepts only a non-null DTO that is still transient; a DTO that already has an identity
        /// fails the AssertionConcern check before anything is written.
        /// </summary>
        public async Task<EtiquetaConfiguracaoDto> Adicionar(EtiquetaConfiguracaoDto etiquetaConfiguracaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(etiquetaConfiguracaoDto, "etiquetaConfiguracaoDto");
            AssertionConcern.AssertArgumentTrue(etiquetaConfiguracaoDto.IsTransient(), string.Format(Messages.exception_Invalido, "etiquetaConfiguracaoDto"));

            // The company always comes from usuarioIdentity.IdEmpresa, never from the DTO, so a
            // null identity fails here with a NullReferenceException.
            var etiquetaConfiguracao = EtiquetaConfiguracaoProjection.Morfar(etiquetaConfiguracaoDto, usuarioIdentity.IdEmpresa);

            this._etiquetaConfiguracaoRepositoryWrite.Add(etiquetaConfiguracao);

            // The DTO is projected on a separate task from the same entity instance that was
            // passed to Add.
            return await Task.Factory.StartNew(() => EtiquetaConfiguracaoProjection.ProjectedAsDto(etiquetaConfiguracao));
        }

        /// <summary>
        /// Mirrors Adicionar, but the DTO must not be transient, so only records that already have
        /// an identity reach Update.
        /// </summary>
        public async Task<EtiquetaConfiguracaoDto> Atualizar(EtiquetaConfiguracaoDto etiquetaConfiguracaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(etiquetaConfiguracaoDto, "etiquetaConfiguracaoDto");
            AssertionConcern.AssertArgumentFalse(etiquetaConfiguracaoDto.IsTransient(), string.Format(Messages.exception_Invalido, "etiquetaConfiguracaoDto"));

            var etiquetaConfiguracao = EtiquetaConfiguracaoProjection.Morfar(etiquetaConfiguracaoDto, usuarioIdentity.IdEmpresa);

            this._etiquetaConfiguracaoRepositoryWrite.Update(etiquetaConfiguracao);

            return await Task.Factory.StartNew(() => EtiquetaConfiguracaoProjection.ProjectedAsDto(etiquetaConfiguracao));
        }

        /// <summary>
        /// Both searches pass informacao, pagina and tamanho to the read repository unchanged, so
        /// pagina defaults to 1 and tamanho to 30.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await this.Pesquisar(EntityEmpresaSpecification<EtiquetaConfiguracao>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);

            // Page data is combined with the projected items, so the DTO carries both the page
            // information and the rows.
            return PaginaProjection.ProjectedAsDto(page, EtiquetaConfiguracaoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await this.Pesquisar(EntityEmpresaSpecification<EtiquetaConfiguracao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);

            return PaginaProjection.ProjectedAsDto(page, EtiquetaConfiguracaoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// PesquisarAtivos, PesquisarInativos and ObterDto all go through this one private helper.
        /// </summary>
        private async Task<IPage<EtiquetaConfiguracao>> Pesquisar(ISpecification<EtiquetaConfiguracao> specification, string informacao, short pagina, short tamanho)
        {
            return await this._etiquetaConfiguracaoRepositoryRead.Find(specification, informacao, pagina, tamanho);
        }

        public async Task<IEnumerable<EtiquetaConfiguracaoDto>> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            // Asks for page 1 with size short.MaxValue (32767) and an empty filter, so it returns
            // at most 32767 active records of the company.
            var page = await this.Pesquisar(EntityEmpresaSpecification<EtiquetaConfiguracao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), string.Empty, 1, short.MaxValue);

            return EtiquetaConfiguracaoProjection.ProjectedAsCollectionDto(page.Lista);
        }

        public async Task<ApiData<IEnumerable<EtiquetaConfiguracaoMobileDto>>> ObterMobile()
        {
            var result = new ApiData<IEnumerable<EtiquetaConfiguracaoMobileDto>>();

            try
            {
                // Uses EntitySpecification.All, so the result is not limited to one company or to
                // active records.
                var specification = EntitySpecification<EtiquetaConfiguracao>.All();

                var lista = await this._etiquetaConfiguracaoRepositoryRead.FindAsync(specification);
                result.Data = EtiquetaConfiguracaoProjection.ProjectedAsCollectionMobileDto(lista);
            }
            catch (Exception e) { result.Exception = e.Message; }
            return result;
        }

        /// <summary>
        /// An empty or null Id means insert. Otherwise the Id is parsed and looked up: if a record
        /// is found it is updated, and if not the DTO is inserted as a new record. A null dto
        /// throws inside the try block and comes back as an exception message.
        /// </summary>
        public async Task<ApiData<EtiquetaConfiguracaoMobileDto>> Salvar(EtiquetaConfiguracaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<EtiquetaConfiguracaoMobileDto>();
            try
            {
                if (string.IsNullOrEmpty(dto.Id))
                {
                    result.Data = EtiquetaConfiguracaoProjection.ProjectedAsMobileDto((await this.AdicionarMobile(dto)));
                }
                else
                {
                    var atual = this._etiquetaConfiguracaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
                    if (HelperObject.IsNotNull(atual))
                    {
                        // Overwrites the version sent by the device with the stored one, so the
                        // update carries the version currently held by the repository.
                        dto.Versao = atual.Versao;
                        result.Data = EtiquetaConfiguracaoProjection.ProjectedAsMobileDto((await this.AtualizarMobile(dto)));
                    }
                    else result.Data = EtiquetaConfiguracaoProjection.ProjectedAsMobileDto((await this.AdicionarMobile(dto)));
                }
            }
            catch (Exception e) { result.Exception = e.Message; }
            return result;
        }

        private async Task<EtiquetaConfiguracao> AdicionarMobile(EtiquetaConfiguracaoMobileDto dto)
        {
            // The company comes from dto.EmpresaReferencia, unlike Adicionar, which uses the
            // caller's identity.
            var etiquetaConfiguracao = EtiquetaConfiguracaoProjection.Morfar(dto, dto.EmpresaReferencia);
            await this._etiquetaConfiguracaoRepositoryWrite.AddAsync(etiquetaConfiguracao);
            return etiquetaConfiguracao;
        }

        private async Task<EtiquetaConfiguracao> AtualizarMobile(EtiquetaConfiguracaoMobileDto dto)
        {
            var atualizado = EtiquetaConfiguracaoProjection.Morfar(dto, dto.EmpresaReferencia);
            await this._etiquetaConfiguracaoRepositoryWrite.UpdateAsync(atualizado);
            return atualizado;
        }

    }
}
