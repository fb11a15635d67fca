/*
 * Declares the Shopee integration contract. It turns an Order into a movimentação, with optional
 * NF-e generation, and stores categories and tokens per company. It also reads an order's NF-e XML
 * and movimentação by order id.
 */
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.ShopeesModulo
{
    public interface IShopeeAppService
    {
        /// <summary>
        /// gerarNfe defaults to false. The account plan and cost center DTOs are passed in by the
        /// caller.
        /// </summary>
        Task<MovimentacaoDto> GerarMovimentacao(
            Order order,
            string idEmpresa,
            string nomeUsuario,
            PlanoContaDto planoConta,
            CentroCustoDto centroCusto,
            bool gerarNfe = false);

        Task AtualizarCategorias(IEnumerable<CategoryDto> dto, string empresaReferencia);
        Task<IEnumerable<CategoryDto>> ObterCategorias(string empresaReferencia);
        Task<TokenDto> SalvarToken(TokenDto dto, string empresaReferencia);
        TokenDto ObterToken(string empresaReferencia);
        /// <summary>
        /// Takes idEmpresa, while the other token and category members take empresaReferencia.
        /// </summary>
        void ExcluirToken(string idEmpresa);
        Task<string> ObterXmlNfe(string pedidoId);
        /// <summary>
        /// Returns the domain Movimentacao entity, not a DTO like GerarMovimentacao.
        /// </summary>
        Task<Movimentacao> ObterMovimentacao(string pedidoId);
    }
}
