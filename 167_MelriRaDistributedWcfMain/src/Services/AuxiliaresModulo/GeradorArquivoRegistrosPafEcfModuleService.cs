/*
 * Exposes PafEcf record generation and queries over WCF through four operations. Each declares
 * VISUALIZAR on the PARAMETROS module and forwards its single argument, plus the caller's full
 * identity, to the PafEcf application service. Two operations take parameter DTOs and return Z4 or
 * W4 record DTOs. ObterRegistrosW4 takes a plain string and returns RequisicaoExternaDto items,
 * and the line-generation operation returns text lines.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class GeradorArquivoRegistrosPafEcfModuleService : IGeradorArquivoRegistrosPafEcfModuleService
    {
        private readonly IGeradorArquivoRegistrosPafEcfAppService _geradorArquivoRegistrosPafEcfAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GeradorArquivoRegistrosPafEcfModuleService(IGeradorArquivoRegistrosPafEcfAppService geradorArquivoRegistrosPafEcfAppService, IUsuarioIdentity usuarioIdentity)
        {
            // These fields are assigned in the reverse order of the parameters; the order has no
            // effect because the two fields are independent.
            _usuarioIdentity = usuarioIdentity;
            _geradorArquivoRegistrosPafEcfAppService = geradorArquivoRegistrosPafEcfAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.PARAMETROS, Direito = Direito.VISUALIZAR)]
        public Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(GeradorArquivoRegistrosPafEcfDto parametrosGeracaoArquivo)
        {
            // Returns the application service's task directly instead of awaiting it, so no async
            // state machine is built here. An exception thrown synchronously by
            // ObterLinhasParaGeracaoDoArquivo propagates at this call rather than inside the
            // returned task.
            return _geradorArquivoRegistrosPafEcfAppService.ObterLinhasParaGeracaoDoArquivo(parametrosGeracaoArquivo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.PARAMETROS, Direito = Direito.VISUALIZAR)]
        public async Task<IEnumerable<RegistroZ4Dto>> ObterRegistrosZ4ArquivoVendasIdentificasCpfCnpj(GeradorArquivoVendasIdentificadasCpfCnpjPafEcfDto parametrosGeracaoArquivo)
        {
            // Forwards the parameter DTO and identity and returns the awaited Z4 records as
            // produced by the app service.
            return await _geradorArquivoRegistrosPafEcfAppService.ObterRegistrosZ4ArquivoVendasIdentificasCpfCnpj(parametrosGeracaoArquivo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.PARAMETROS, Direito = Direito.VISUALIZAR)]
        public async Task<IEnumerable<RegistroW4Dto>> ObterRegistrosW4ArquivoRequisicaoExterna(GeradorArquivoRequisicaoExternaDto parametrosGeracaoArquivo)
        {
            // Takes a GeradorArquivoRequisicaoExternaDto and yields RegistroW4Dto items.
            return await _geradorArquivoRegistrosPafEcfAppService.ObterRegistrosW4ArquivoRequisicaoExterna(parametrosGeracaoArquivo, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.PARAMETROS, Direito = Direito.VISUALIZAR)]
        public async Task<IEnumerable<RequisicaoExternaDto>> ObterRegistrosW4(string informacao)
        {
            // The string is passed through without checks, and the result type is
            // RequisicaoExternaDto rather than RegistroW4Dto.
            return await _geradorArquivoRegistrosPafEcfAppService.ObterRegistrosW4(informacao, _usuarioIdentity);
        }
    }
}
