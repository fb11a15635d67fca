/*
 * Turns mobile sale requests that arrive as JSON strings into calls on the inherited movement
 * service. A fiscal document request becomes a MovimentacaoMobileDto and is stamped with the cash
 * register number. It is then processed on a thread-pool task and returned inside ApiData, with
 * any failure reduced to its message. An email request is deserialized and passed to the
 * EnviarEmail overload that takes the DTO. All repositories and services go to the base class, and
 * this class keeps no state of its own.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.MovimentacoesModulo;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Adds only entry points that accept strings; the processing they call lives outside this
    /// class.
    /// </summary>
    public class RegistroVendaMobileAppService : MovimentacaoMobileAppService, IRegistroVendaMobileAppService
    {
        /// <summary>
        /// Each dependency goes straight to the base constructor, in the base's parameter order
        /// rather than this one, so any reordering here must keep each argument matched to its base
        /// slot.
        /// </summary>
        public RegistroVendaMobileAppService(
            IPessoaRepositoryRead pessoaRepositoryRead,
            INotaFiscalConsumidorEletronicaMobileService notaFiscalConsumidorEletronicaMobileService,
            ICupomFiscalEletronicoMobileService cupomFiscalEletronicoMobileService,
            IEnvioEmailMobileService envioEmailMobileService,
            IRegistroVendaMobileService registroVendaMobileService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile,
            IGerarBoletoDePagar gerarBoletoDePagar,
            IRestauranteAppService restauranteAppService,
            IContaRepositoryRead contaRepositoryRead,
            IConfiguracaoRepositoryRead _configuracaoRepositoryRead,
            IImpressaoImagemAnexaDavOsService impressaoImagemAnexaDavOsService,
            IRepositoryRead<ItemMesaConta> itemMesaContaRepositoryRead,
            IRepositoryRead<MesaContaCredito> mesaContaCreditoRepositoryRead,
            IRepositoryBaseWrite<MesaContaCredito> mesaContaCreditoRepositoryWrite,
            Habilitacao habilitacao,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            INotaFiscalEletronicaMobileService notaFiscalEletronicaMobileService,
            INotaFiscalConsumidorEletronicaAppService notaFiscalConsumidorEletronicaAppService,
            IMovimentacaoSaidaAppService movimentacaoSaidaAppService)
            :
            base(contaRepositoryRead,
                 pessoaRepositoryRead,
                 restauranteAppService,
                 envioEmailMobileService,
                 movimentacaoRepositoryRead,
                 _configuracaoRepositoryRead,
                 impressaoImagemAnexaDavOsService,
                 registroVendaMobileService,
                 configuracaoServidorRepositoryRead,
                 cupomFiscalEletronicoMobileService,
                 notaFiscalConsumidorEletronicaMobileService,
                geradorArquivoDocumentoFiscalEletronicoMobile,
                 gerarBoletoDePagar,
                 itemMesaContaRepositoryRead,
                 mesaContaCreditoRepositoryRead,
                 mesaContaCreditoRepositoryWrite,
                 habilitacao,
                 movimentacaoRepositoryWrite,
                 notaFiscalEletronicaMobileService,
                 notaFiscalConsumidorEletronicaAppService,
                 movimentacaoSaidaAppService)
        { }


        public async Task<ApiData<Impressao>> EmitirDocumentoFiscal(string registroVenda, string numeroCaixa, IUsuarioIdentity usuarioIdentity)
        {
            // The deserialization and processing below are synchronous, so they run on a task
            // started by Task.Factory.StartNew and the caller awaits that task instead of being
            // blocked.
            var result = await Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<Impressao>();

                try
                {
                    var mobile = new JavaScriptSerializer().Deserialize<MovimentacaoMobileDto>(registroVenda);
                    // The register number also arrives as JSON text, so a string such as 5 becomes
                    // the int 5; text that is not a number throws and ends in the catch below.
                    var numeroCx = new JavaScriptSerializer().Deserialize<int>(numeroCaixa);

                    // This is set before processing, so the register number from numeroCaixa
                    // replaces whatever the sale JSON carried.
                    mobile.NumeroCaixa = numeroCx;

                    apiData.Data = ProcessarDocumentoFiscalVendaNaoConsumidor(mobile, usuarioIdentity);
                }
                catch (Exception e)
                {
                    // Any failure, including bad JSON, is logged and its message is stored in
                    // Exception. The task still completes normally, and Data is left unassigned.
                    var log = LoggerFactory.CreateLog();
                    log.LogError("Erro ao efetivar venda", e);

                    apiData.Exception = e.Message;
                }

                return apiData;
            });

            return result;
        }

        public async Task<ApiData<bool>> EnviarEmail(string envioEmail, IUsuarioIdentity usuarioIdentity)
        {
            // Unlike EmitirDocumentoFiscal, this method has no try/catch: a malformed envioEmail
            // throws and faults the returned task instead of being reported through ApiData.
            var envioEmailOjbeto = new JavaScriptSerializer().Deserialize<MovimentacaoMobileEnvioEmailDto>(envioEmail);
            return await EnviarEmail(envioEmailOjbeto, usuarioIdentity);
        }
    }
}
