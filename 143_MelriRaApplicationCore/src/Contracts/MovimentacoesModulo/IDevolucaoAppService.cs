/*
 * Declares the devolução contract, inheriting company-scoped CRUD, add, update and active or
 * inactive search contracts for DevolucaoDto. It also declares its own PesquisarAtivos and
 * PesquisarInativos overloads that take a PesquisaDto. Beyond that it covers credit generation,
 * cancellation by id, stock adjustments, period listings and lookups of returnable items and
 * balances.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IDevolucaoAppService : ICrudEmpresaAppService<DevolucaoDto>, IAdicionarEmpresaAppService<DevolucaoDto>, IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService, IAtualizarEmpresaAppService<DevolucaoDto>
    {
        Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        Task<DevolucaoDto> GerarCredito(DevolucaoDto dto, IUsuarioIdentity usuarioIdentity);

        Task<DevolucaoDto> Cancelar(string dtoId, IUsuarioIdentity usuarioIdentity);

        Task<DevolucaoDto> AdicionarAjusteEstoqueMei(DevolucaoDto dto, bool isCancelamento, IUsuarioIdentity usuarioIdentity);

        Task<DevolucaoDto> AjustarEstoqueDevolucaoDav(DevolucaoDto dto,IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Beyond the date range, takes a pessoaReferencia and a TipoDevolucaoPesquisa value from
        /// the Enum namespace.
        /// </summary>
        Task<IEnumerable<DevolucaoDto>> DevolucoesPorPeriodo(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, TipoDevolucaoPesquisa tipoDevolucao, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<ItemDevolucaoMovimentacaoDto>> ObterMovimentacoesPorProdutoDevolucao(string pessoaReferencia, IEnumerable<ProdutoServicoEmpresaDto> produtos, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes several movimentacao references but a single devolucaoId, and returns
        /// ItemDevolucaoDto entries.
        /// </summary>
        Task<IEnumerable<ItemDevolucaoDto>> ObterSaldoItensDevolucao(IEnumerable<string> movimentacoesReferencia, string devolucaoId, IUsuarioIdentity usuarioIdentity);
    }
}
