/*
 * Extends IMobileAppService with sales-force members: products per company, payment forms, order
 * saving, account movements, cash flow and client saving. Most inputs are strings, including
 * dates, paging values and whole payloads.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IForcaVendasAppService : IMobileAppService
    {
        /// <summary>
        /// All six parameters are strings, including the paging values and the comTabelasPreco,
        /// comImagens and versao options.
        /// </summary>
        Task<ResultadoDto> ObterProdutosEmpresa(string pagina, string tamanho, string empresaReferencia, string comTabelasPreco, string comImagens,string versao);

        Task<ResultadoDto> ObterFormasPagamento(
            string pagina,
            string tamanho);

        Task<ResultadoDto> SalvarPedidoVenda(string pedidoVenda);

        Task<ResultadoDto> ObterMovimentosConta(string dataInicial,
            string dataFinal,
            string empresaReferencia);

        /// <summary>
        /// This member is synchronous and keyed only by the company reference.
        /// </summary>
        ResultadoDto ObterContas(string empresaReferencia);

        ResultadoDto ObterFluxoCaixa(string dataInicial, string dataFinal, string contaReferencia,
            string empresaReferencia);

        ResultadoDto SalvarCliente(string pessoa);

        /// <summary>
        /// The only member here that returns ApiData instead of ResultadoDto; it looks up by a
        /// numeric order number and a company id.
        /// </summary>
        ApiData<PedidoVendaMobileDto> ObterPedido(long numero, string idEmpresa);
    }
}
