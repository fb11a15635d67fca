/*
 * Exposes pre-sale operations as a per-call WCF service: each method hands its arguments and the
 * injected user identity to the pre-sale application service and returns its result, adding no
 * logic of its own. The operations group by their Permissao demand. Add, confirm, update, next
 * number and lookup of a waiting pre-sale by number use Modulo 42 and Direito 14. The day-opening,
 * day-closing and by-id queries use Modulo 51 and Direito 1. The merge, existence check and
 * waiting-item listing at the end carry no Permissao attribute.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Collections.Generic;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class PreVendaModuleService : IPreVendaModuleService
    {
        private readonly IPreVendaAppService _preVendaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PreVendaModuleService(IPreVendaAppService preVendaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _preVendaAppService = preVendaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 14)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _preVendaAppService.AdicionarAsync(dto,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 14)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            return await _preVendaAppService.Efetivar(id,_usuarioIdentity);
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 14)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _preVendaAppService.AtualizarAsync(dto,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 14)]
        public long ProximoNumeroPreVenda()
        {
            return _preVendaAppService.ProximoNumeroPreVenda(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 14)]
        public Task<MovimentacaoDto> PesquisarPreVendaAguardandoPorNumeroAsync(long numero)
        {
            return _preVendaAppService.PesquisarPreVendaAguardandoPorNumero(numero,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = 1)]
        public Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNaAberturaDia(DateTime dataMovimento)
        {
            return _preVendaAppService.ObterPrevendasExpiradasNaAberturaDia(_usuarioIdentity, dataMovimento);
        }

        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = 1)]
        public IEnumerable<MovimentacaoDto> ObterPreVendasPorNumero(IEnumerable<string> idsPreVendasMescladas)
        {
            return _preVendaAppService.ObterPreVendasPorNumero(idsPreVendasMescladas,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 51, Direito = 1)]
        public Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNoFechamentoDoDia(DateTime dataMovimento)
        {
            return _preVendaAppService.ObterPrevendasExpiradasNoFechamentoDoDia(_usuarioIdentity,dataMovimento);
        }

        /// <summary>
        /// isPaf goes through unchanged as the first argument, and this layer does not branch on
        /// it.
        /// </summary>
        public IEnumerable<MovimentacaoDto> MesclarPreVendas(bool isPaf, IEnumerable<long> numeroPreVendas)
        {
            return _preVendaAppService.MesclarPreVendas(isPaf, numeroPreVendas, _usuarioIdentity);
        }

        public bool VerificarExistenciaPreVendaAguardando(IEnumerable<long> numeroPreVendas)
        {
            return _preVendaAppService.VerificarExistenciaPreVendaAguardando(numeroPreVendas, _usuarioIdentity);
        }

        public IEnumerable<ItemPreVendaDto> ObterPreVendasAguardando()
        {
            return _preVendaAppService.ObterPreVendasAguardando(_usuarioIdentity);
        }
    }
}
