/*
 * Declares the OrcamentoIndustriaDto service contract, made of inherited company-scoped add,
 * update and reference members, plus history appending, paged search, approval and a fetch by
 * reference. AdicionarHistorico and Aprovar both return a full OrcamentoIndustriaDto rather than
 * the history entry or a flag.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IOrcamentoIndustriaAppService : IAdicionarEmpresaAppService<OrcamentoIndustriaDto>,
        IAtualizarEmpresaAppService<OrcamentoIndustriaDto>,
        IReferenciaEmpresaAppService<OrcamentoIndustriaDto>,
        IReferenciaAtualizarEmpresaAppService<OrcamentoIndustriaDto>
    {
        Task<OrcamentoIndustriaDto> AdicionarHistorico(HistoricoOrcamentoIndustriaDto historico, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The search criteria arrive as a PesquisaDto, and results come back as a PaginaEntityDto
        /// page.
        /// </summary>
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);
        Task<OrcamentoIndustriaDto> Aprovar(OrcamentoIndustriaDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike the other members, this one is synchronous and returns the DTO directly, looked
        /// up by its reference string and the identity.
        /// </summary>
        OrcamentoIndustriaDto ObterOrcamento(string orcamentoReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
