/*
 * Declares the OrdemDesmontagem service contract over OrdemProducaoDesmontagemDto, with inherited
 * add, update and advanced search, plus paged search, status history, completion, saving and a
 * report. Two DTO types meet here: ObterOrdemDesmontagemDto returns the OrdemDeDesmontagemDto that
 * SalvarDesmontagem accepts, and SalvarDesmontagem answers with the OrdemProducaoDesmontagemDto
 * used by the other members.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IOrdemDesmontagemAppService : IAdicionarEmpresaAppService<OrdemProducaoDesmontagemDto>,
        IAtualizarEmpresaAppService<OrdemProducaoDesmontagemDto>,
        IPesquisaAvancadaAppService
    {
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This member takes only the history DTO, with no user identity, and returns the order
        /// DTO.
        /// </summary>
        Task<OrdemProducaoDesmontagemDto> AdicionarSituacao(
            HistoricoIndustriaDto historicoIndustriaDto);

        Task<OrdemProducaoDesmontagemDto> Concluir(OrdemProducaoDesmontagemDto ordemProducaoDto,
            IUsuarioIdentity usuarioIdentity);

        OrdemDeDesmontagemDto ObterOrdemDesmontagemDto(string ordemProducaoReferencia,
            IUsuarioIdentity usuarioIdentity);

        Task<OrdemProducaoDesmontagemDto> SalvarDesmontagem(
            OrdemDeDesmontagemDto dto,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This member is synchronous and returns a DesmontagemRelatorioDto for the given reference
        /// instead of the editable DTO.
        /// </summary>
        DesmontagemRelatorioDto ObterDesmontagem(string ordemDesmontagemReferencia,
            IUsuarioIdentity usuarioIdentity);
    }
}
