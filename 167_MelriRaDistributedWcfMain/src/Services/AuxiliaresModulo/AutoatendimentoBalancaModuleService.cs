/*
 * Forwards two requests to IAutoatendimentoBalancaAppService. One fetches an
 * AutoatendimentoBalancaDto by a fixed-product reference, scoped to the caller's company. The
 * other fetches the next sequence number for a given sequence reference.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;


namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so the two injected fields never carry state
    /// from one call to the next.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AutoatendimentoBalancaModuleService :
        IAutoatendimentoBalancaModuleService
    {
        private readonly IAutoatendimentoBalancaAppService _autoatendimentoBalancaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public AutoatendimentoBalancaModuleService(IAutoatendimentoBalancaAppService autoatendimentoBalancaAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _autoatendimentoBalancaAppService = autoatendimentoBalancaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<AutoatendimentoBalancaDto> Obter(string produtoFixoReferencia)
        {
            // The company filter is taken from the injected identity rather than from a request
            // parameter, so a client cannot choose another company here.
            return await _autoatendimentoBalancaAppService.Obter(produtoFixoReferencia, _usuarioIdentity.IdEmpresa);
        }

        public long ObterProximaSequenciaComandaAutoatendimento(string sequenciaComandaAutoatendimentoReferencia)
        {
            // Unlike Obter, no company id or identity is passed, so at this layer the result
            // depends on the reference alone.
            return _autoatendimentoBalancaAppService.ObterProximaSequenciaComandaAutoatendimento(sequenciaComandaAutoatendimentoReferencia);
        }
    }
}
