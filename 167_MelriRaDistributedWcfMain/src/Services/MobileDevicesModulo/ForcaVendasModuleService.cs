/*
 * Exposes sales-force operations to mobile clients as a WCF service that implements both
 * IForcaVendasModuleService and IMobileModuleService. Every method forwards to the injected
 * IForcaVendasAppService. Paged reads pass pagina and tamanho through as unparsed strings. A few
 * routes fill in arguments the caller does not supply, such as an empty version. Asynchronous
 * methods await the application task. Municipalities, single products, accounts, cash flow,
 * departments, client saving and the release code are answered synchronously.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    /// <summary>
    /// A new instance serves each call, so the readonly dependency is the only per-instance state
    /// and nothing is shared across concurrent requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ErrorHandlers.ApplicationErrorHandlerAttribute]
    [WebHttpAttribute]
    public class ForcaVendasModuleService : IForcaVendasModuleService, IMobileModuleService
    {
        /// <summary>
        /// The single dependency behind every operation, assigned once in the constructor.
        /// </summary>
        private readonly IForcaVendasAppService _forcaVendasAppService;

        public ForcaVendasModuleService(IForcaVendasAppService forcaVendasAppService)
        {
            _forcaVendasAppService = forcaVendasAppService;
        }

        public async Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterUsuarios(pagina, tamanho);
        }


        /// <summary>
        /// The unversioned route passes string.Empty in the first slot, the same slot
        /// ObterClientesVersao fills with versao, so both routes share one application method.
        /// </summary>
        public async Task<ResultadoDto> ObterClientes(string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterClientes(string.Empty, pagina, tamanho);
        }

        public ResultadoDto ObterMunicipios()
        {
            return _forcaVendasAppService.ObterMunicipios();
        }

        public ResultadoDto SalvarCliente(string cliente)
        {
            return _forcaVendasAppService.SalvarCliente(cliente);
        }

        public async Task<ResultadoDto> ObterSubGrupos(string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterSubGrupos(pagina, tamanho);
        }

        /// <summary>
        /// Arguments are reordered for the application method. The route order comTabelasPreco,
        /// comImagens, pagina, tamanho, empresaReferencia becomes pagina, tamanho,
        /// empresaReferencia, comTabelasPreco, comImagens, with string.Empty as the trailing
        /// version. A change to either signature must keep this mapping aligned.
        /// </summary>
        public async Task<ResultadoDto> ObterProdutosEmpresa(string comTabelasPreco, string comImagens, string pagina, string tamanho, string empresaReferencia)
        {
            return await _forcaVendasAppService.ObterProdutosEmpresa(pagina, tamanho, empresaReferencia, comTabelasPreco, comImagens, string.Empty);
        }

        /// <summary>
        /// Uses the same mapping as ObterProdutosEmpresa, except that the caller's versao fills the
        /// last slot instead of string.Empty.
        /// </summary>
        public async Task<ResultadoDto> ObterProdutosEmpresaVersao(string comTabelasPreco, string comImagens, string versao, string pagina, string tamanho, string empresaReferencia)
        {
            return await _forcaVendasAppService.ObterProdutosEmpresa(pagina, tamanho, empresaReferencia, comTabelasPreco, comImagens, versao);
        }

        /// <summary>
        /// The versao string goes first, matching the slot where ObterClientes passes string.Empty.
        /// </summary>
        public async Task<ResultadoDto> ObterClientesVersao(string versao, string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterClientes(versao, pagina, tamanho);
        }

        public ResultadoDto ObterProdutoEmpresa(string produtoEmpresaReferencia, string empresaReferencia)
        {
            return _forcaVendasAppService.ObterProdutoEmpresa(produtoEmpresaReferencia, empresaReferencia);
        }

        public async Task<ResultadoDto> ObterVendedores(string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterVendedores(pagina, tamanho);
        }

        public int ObterCodigoRelease()
        {
            return _forcaVendasAppService.ObterCodigoRelease();
        }

        public async Task<ResultadoDto> ObterFormasPagamento(string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterFormasPagamento(pagina, tamanho);
        }

        public async Task<ResultadoDto> SalvarPedidoVenda(string pedidoVenda)
        {
            return await _forcaVendasAppService.SalvarPedidoVenda(pedidoVenda);
        }

        /// <summary>
        /// Both dates and the company reference are forwarded as raw strings, and no parsing
        /// happens in this layer.
        /// </summary>
        public async Task<ResultadoDto> ObterMovimentosConta(string dataInicial, string dataFinal, string empresaReferencia)
        {
            return await _forcaVendasAppService.ObterMovimentosConta(dataInicial, dataFinal, empresaReferencia);
        }

        public ResultadoDto ObterContas(string empresaReferencia)
        {
            return _forcaVendasAppService.ObterContas(empresaReferencia);
        }

        /// <summary>
        /// The account and company references travel with the date range exactly as received.
        /// </summary>
        public ResultadoDto ObterFluxoCaixa(string dataInicial, string dataFinal, string contaReferencia, string empresaReferencia)
        {
            return _forcaVendasAppService.ObterFluxoCaixa(dataInicial, dataFinal, contaReferencia, empresaReferencia);
        }

        public async Task<ResultadoDto> ObterTabelasPreco(string pagina, string tamanho)
        {
            return await _forcaVendasAppService.ObterTabelasPreco(pagina, tamanho);
        }

        public ResultadoDto ObterDepartamentos()
        {
            return _forcaVendasAppService.ObterDepartamentos();
        }
    }
}
