/*
 * Declares the OrdemProducaoDto service contract, with inherited add, update and advanced search,
 * plus paged search, status history, completion, stage control, disassembly saving and
 * traceability lookup. Orders are generated from either a budget reference or a movement
 * reference. Both generator members are synchronous, take a plain user name instead of an
 * IUsuarioIdentity, and return a string.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IOrdemProducaoAppService : IAdicionarEmpresaAppService<OrdemProducaoDto>,
        IAtualizarEmpresaAppService<OrdemProducaoDto>,
        IPesquisaAvancadaAppService
    {
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Like the disassembly contract's AdicionarSituacao, this member takes only the history
        /// DTO and no identity.
        /// </summary>
        Task<OrdemProducaoDto> AdicionarSituacao(HistoricoIndustriaDto historicoIndustriaDto);

        Task<OrdemProducaoDto> Concluir(OrdemProducaoDto ordemProducaoDto,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes an orcamentoIndustria reference (compare IOrcamentoIndustriaAppService) together
        /// with the boolean flag and a user name, and returns a string rather than a DTO.
        /// </summary>
        string GerarOrdensProducao(string orcamentoIndustriaReferencia, bool gerarOrdemProducaoMateriaPrimaProduzida,
            string nomeUsuario);

        OrdemProducaoDto ObterOrdemProducaoDto(string estoqueOrdemProducaoReferencia);

        /// <summary>
        /// Uses OrdemDesmontagemDto, a type distinct from the OrdemDeDesmontagemDto in
        /// IOrdemDesmontagemAppService. It returns the same type that SalvarDesmontagem below
        /// accepts.
        /// </summary>
        OrdemDesmontagemDto ObterOrdemDesmontagemDto(string ordemProducaoReferencia);

        Task<OrdemProducaoDto> SalvarControleEtapa(
            OrdemProducaoDto dto,
            IUsuarioIdentity usuarioIdentity);

        Task<OrdemProducaoDto> SalvarDesmontagem(
            OrdemDesmontagemDto dto,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Looks up by a stock reference and a product id together, returning a
        /// RastreabilidadeOrdemProducaoDto.
        /// </summary>
        RastreabilidadeOrdemProducaoDto ObterOrdemProducaoPorEstoqueReferencia(
            string estoqueReferencia,
            string produtoServicoId,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Counterpart of GerarOrdensProducao, keyed by a movement reference instead of a budget
        /// reference, with the same flag and user-name parameters.
        /// </summary>
        string GerarOrdensProducaoMovimentacao(string movimentacaoReferencia,
            bool gerarOrdemProducaoMateriaPrimaProduzida,
            string nomeUsuario);
    }
}
