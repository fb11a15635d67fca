/*
 * Manages rural properties without a generic base. Writes check the DTO, convert it to an entity
 * tied to the caller's company id, pass it to the write repository, and return a new DTO projected
 * from that entity. The active and inactive searches each build a specification for the caller's
 * company and share one private paging helper. ObterDto and AtualizarDto only return the DTO they
 * create or receive, wrapped in a task.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.PropriedadesRurais;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class PropriedadeRuralAppService: IPropriedadeRuralAppService
    {
        private readonly IPropriedadeRuralRepositoryRead _propriedadeRuralRepositoryRead;
        private readonly IPropriedadeRuralRepositoryWrite _propriedadeRuralRepositoryWrite;

        public PropriedadeRuralAppService(IPropriedadeRuralRepositoryRead propriedadeRuralRepositoryRead, IPropriedadeRuralRepositoryWrite propriedadeRuralRepositoryWrite)
        {
            _propriedadeRuralRepositoryRead = propriedadeRuralRepositoryRead;
            _propriedadeRuralRepositoryWrite = propriedadeRuralRepositoryWrite;
        }

        public async Task<PropriedadeRuralDto> Adicionar(PropriedadeRuralDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            // Adicionar accepts only a DTO for which IsTransient() is true, while Atualizar
            // requires false. If either assertion fails, the call stops before any write.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, "dto"));

            var propriedadeRural = PropriedadeRuralProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            // Nothing returned by Add is used; the DTO returned below is projected from the local
            // entity.
            _propriedadeRuralRepositoryWrite.Add(propriedadeRural);

            // The projection runs inside Task.Factory.StartNew and is awaited, so the result
            // reaches the caller asynchronously.
            return await Task.Factory.StartNew(() => PropriedadeRuralProjection.ProjectedAsDto(propriedadeRural));
        }

        /// <summary>
        /// The defaults give page 1 with 30 items, and the short type caps the page size at 32767.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<PropriedadeRural>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<PropriedadeRural> specification, string informacao, short pagina, short tamanho)
        {
            var page = await _propriedadeRuralRepositoryRead.Find(specification, informacao, pagina, tamanho);
            
            return PaginaProjection.ProjectedAsDto(page, PropriedadeRuralProjection.ProjectedAsCollectionDto(page.Lista));
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<PropriedadeRural>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        public async Task<PropriedadeRuralDto> Atualizar(PropriedadeRuralDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, "dto"));

            // Despite its name, declaracaoExportacao holds the PropriedadeRural built from the DTO
            // and the caller's company id. Update receives that whole entity.
            var declaracaoExportacao = PropriedadeRuralProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            _propriedadeRuralRepositoryWrite.Update(declaracaoExportacao);


            return await Task.Factory.StartNew(() => PropriedadeRuralProjection.ProjectedAsDto(declaracaoExportacao));
        }

        public async Task<PropriedadeRuralDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var dto = new PropriedadeRuralDto();

            return await AtualizarDto(usuarioIdentity, dto);
        }

        /// <summary>
        /// Returns the DTO unchanged and never reads usuarioIdentity, so ObterDto gives back a new,
        /// empty PropriedadeRuralDto.
        /// </summary>
        public async Task<PropriedadeRuralDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, PropriedadeRuralDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                return dto;
            });
        }
    }
}
