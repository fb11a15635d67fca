/*
 * Exposes quote operations as a per-call WCF service that forwards each request to the quote
 * application service and returns its result unchanged. Add, confirm and update carry a Permissao
 * demand with Modulo 42 and Direito 34, and each passes the injected user identity along with its
 * own arguments.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class OrcamentoModuleService : IOrcamentoModuleService
    {
        private readonly IOrcamentoAppService _orcamentoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public OrcamentoModuleService(IOrcamentoAppService orcamentoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _orcamentoAppService = orcamentoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 34)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _orcamentoAppService.AdicionarAsync(dto,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 34)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            return await _orcamentoAppService.Efetivar(id,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 34)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _orcamentoAppService.AtualizarAsync(dto,_usuarioIdentity);
        }

        /// <summary>
        /// Unlike the other operations, ObterCustos has no Permissao attribute and does not pass
        /// the user identity, so the result depends only on the string and decimal pairs it
        /// forwards.
        /// </summary>
        public CustosDto ObterCustos(IEnumerable<KeyValuePair<string, decimal>> itens)
        {
            return _orcamentoAppService.ObterCustos(itens);
        }
    }
}
