/*
 * Declares the Mercado Livre integration contract. It turns an Order into a MovimentacaoDto and
 * stores, reads and deletes a token per company.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Core.Contracts.MercadosLivresModulo
{
    public interface IMercadoLivreAppService
    {
        /// <summary>
        /// gerarNfe defaults to false, and the caller supplies the plan-of-accounts and cost-center
        /// DTOs.
        /// </summary>
        Task<MovimentacaoDto> GerarMovimentacao(Order order, string idEmpresa,string nomeUsuario, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false);
        Task<TokenDto> SalvarToken(TokenDto dto, string empresaReferencia, string nomeUsuario);
        TokenDto ObterToken(string empresaReferencia, string nomeUsuario);
        void ExcluirToken(string idEmpresa, string nomeUsuario);
        /// <summary>
        /// This member is keyed by the order id only, with no company or user.
        /// </summary>
        Task<string> ObterXmlNfe(string pedidoId);
    }
}
