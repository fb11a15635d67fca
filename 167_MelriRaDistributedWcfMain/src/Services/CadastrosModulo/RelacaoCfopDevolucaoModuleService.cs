/*
 * Exposes maintenance of CFOP return relations as a WCF service and forwards each operation to
 * IRelacaoCfopDevolucaoAppService. Write and search operations carry a Permissao attribute that
 * names the RelacaoCfopDevolucao module and the right they need: PodeAlterar for updates,
 * PodeIncluir for additions and PodeConsultar for both searches. Those operations also pass the
 * caller's identity to the app service, last for add and update but first for searches. The two
 * DTO helper operations carry no Permissao attribute and pass no identity.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RelacaoCfopDevolucaoModuleService : IRelacaoCfopDevolucaoModuleService
    {
        private readonly IRelacaoCfopDevolucaoAppService _relacaoCfopDevolucaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RelacaoCfopDevolucaoModuleService(IRelacaoCfopDevolucaoAppService relacaoCfopDevolucaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _relacaoCfopDevolucaoAppService = relacaoCfopDevolucaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The module and right are cast to ushort and byte because the attribute's properties take
        /// those numeric types.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (ushort)Modulo.RelacaoCfopDevolucao, Direito = (byte)Direito.PodeAlterar)]
        public async Task<RelacaoCfopDevolucaoDto> AtualizarAsync(RelacaoCfopDevolucaoDto dto)
        {
            return await _relacaoCfopDevolucaoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// ServiceKnownType tells the WCF serializer about PaginaEntityDto, so it can write this
        /// operation's result.
        /// </summary>
        [ServiceKnownType(typeof(PaginaEntityDto))]
        [Permissao(SecurityAction.Demand, Modulo = (ushort)Modulo.RelacaoCfopDevolucao, Direito = (byte)Direito.PodeConsultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _relacaoCfopDevolucaoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Needs the inclusion right, which is a separate right from the one that guards updates.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (ushort)Modulo.RelacaoCfopDevolucao, Direito = (byte)Direito.PodeIncluir)]
        public async Task<RelacaoCfopDevolucaoDto> AdicionarAsync(RelacaoCfopDevolucaoDto dto)
        {
            return await _relacaoCfopDevolucaoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (ushort)Modulo.RelacaoCfopDevolucao, Direito = (byte)Direito.PodeConsultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _relacaoCfopDevolucaoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Takes no input and returns the DTO that the app service builds, with no identity or
        /// permission attached.
        /// </summary>
        public async Task<RelacaoCfopDevolucaoDto> ObterDtoAsync()
        {
            return await _relacaoCfopDevolucaoAppService.ObterDto();
        }

        /// <summary>
        /// Calls PreencherDto rather than Atualizar and returns the DTO that method produces from
        /// the one received.
        /// </summary>
        public async Task<RelacaoCfopDevolucaoDto> AtualizarDtoAsync(RelacaoCfopDevolucaoDto dto)
        {
            return await _relacaoCfopDevolucaoAppService.PreencherDto(dto);
        }
    }
}
