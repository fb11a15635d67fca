/*
 * Offers over WCF a single operation for units of measure: adding one, by forwarding the DTO to
 * the injected application service and returning the DTO it produces. The class is set up the same
 * way as the tax services, with per-call instancing and the same three class-level attributes.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Security;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class UnidadeMedidaModuleService : IUnidadeMedidaModuleService
    {
        private readonly IUnidadeMedidaAppService _unidadeMedidaAppService;

        public UnidadeMedidaModuleService(IUnidadeMedidaAppService unidadeMedidaAppService)
        {
            _unidadeMedidaAppService = unidadeMedidaAppService;
        }

        /// <summary>
        /// This operation carries a Permissao attribute with SecurityAction.Demand for the
        /// UnidMedida module and the InserirAlterar right. The service declares no update or search
        /// operation.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.UnidMedida, Direito = Direito.InserirAlterar)]
        public async Task<UnidadeMedidaDto> AdicionarAsync(UnidadeMedidaDto unidadeMedidaDto)
        {
            return await _unidadeMedidaAppService.Adicionar(unidadeMedidaDto);
        }
    }
}
