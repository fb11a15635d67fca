/*
 * Contract for purchases as movements. It combines the movement base contract with async add,
 * update and effectivation that take the caller's identity. It adds sale-price formation, a check
 * for invoices already registered, and price history lookups.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ICompraAppService : IMovimentacaoAppService<MovimentacaoDto>,
        IAdicionarMovimentacaoEmpresaAppService<MovimentacaoDto>,
        IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>,
        IEfetivarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        Task<FormacaoPrecovendaDto> ObterItensFormacaoPrecoVendaAsync(string idMovimentacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns nothing and takes no identity, unlike the other added members.
        /// </summary>
        void VerificarNotaJaCadastrada(MovimentacaoDto dto);
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaMovimentacao(MovimentacaoBaseDto dto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemPrecoVendaDto> ObterPrecoVendaHistorico(IEnumerable<string> produtoServicoEmpresaReferencias, IUsuarioIdentity usuarioIdentity);
    }
}
