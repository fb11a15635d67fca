/*
 * Exposes gift voucher operations as a per-call WCF service that forwards each request to the
 * voucher application service. Every method except AdicionarContraVale carries a Permissao demand
 * on module 122. The searches use right 1; AdicionarAsync, ObterDtoAsync and AtualizarDtoAsync use
 * 2; AtualizarAsync, Efetivar and Cancelar use 3. Most calls pass the whole caller identity, but
 * Efetivar and Cancelar pass only its NomeUsuario string. All methods but AdicionarContraVale are
 * asynchronous.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
                     ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ValePresenteModuleService : IValePresenteModuleService
    {
        private readonly IValePresenteAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ValePresenteModuleService(IValePresenteAppService appService,
                                         IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _appService.PesquisarAtivos(usuario: _usuarioIdentity,
                                                     informacao: informacao,
                                                     pagina: pagina,
                                                     tamanho: tamanho);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 3)]
        public async Task<ValePresenteDto> AtualizarAsync(ValePresenteDto dto)
        {
            return await _appService.Atualizar(dto: dto, usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _appService.PesquisarInativos(usuario: _usuarioIdentity,
                                                       informacao: informacao,
                                                       pagina: pagina,
                                                       tamanho: tamanho);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 2)]
        public async Task<ValePresenteDto> AdicionarAsync(ValePresenteDto dto)
        {
            return await _appService.Adicionar(dto: dto, usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 2)]
        public async Task<ValePresenteDto> ObterDtoAsync()
        {
            return await _appService.ObterDto(usuario: _usuarioIdentity);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 2)]
        public async Task<ValePresenteDto> AtualizarDtoAsync(ValePresenteDto dto)
        {
            return await _appService.AtualizarDto(usuario: _usuarioIdentity, dto: dto);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 3)]
        public async Task<ValePresenteDto> Efetivar(string valePresenteId)
        {
            // Only the user name is sent, so the application service gets no other identity data
            // for this call. Because the identity is dereferenced here, a null _usuarioIdentity
            // fails in this service rather than in the application service.
            return await _appService.Efetivar(valePresenteId: valePresenteId, nomeUsuario: _usuarioIdentity.NomeUsuario);
        }

        [Permissao(acao: SecurityAction.Demand, Modulo = 122, Direito = 3)]
        public async Task<ValePresenteDto> Cancelar(string motivo, string valePresenteId)
        {
            return await _appService.Cancelar(motivo: motivo,
                                              valePresenteId: valePresenteId,
                                              nomeUsuario: _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// This is the only synchronous method in the class and the only one without a Permissao
        /// demand. It returns the application service's result directly.
        /// </summary>
        public ValePresenteDto AdicionarContraVale(ValePresenteDto dto)
        {
            return _appService.AdicionarContraVale(dto: dto, usuario: _usuarioIdentity);
        }
    }
}
