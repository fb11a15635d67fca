/*
 * Exposes CTRC movements over WCF: create, two update paths, three searches, fetching a DTO, and
 * cancellation. Each forwards to the movement application service with the caller's identity. Most
 * operations carry a Permissao attribute naming the MovimentacaoCtrc module and the right they
 * need: Incluir for adding, Atualizar for both updates, and Pesquisar for the searches. A new
 * instance serves each call, so the injected fields never outlive one request.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MovimentacaoCtrcModuleService : IMovimentacaoCtrcModuleService

    {
        private readonly IMovimentacaoCtrcAppService _movimentacaoCtrcAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;
        /// <summary>
        /// Both dependencies are set once here and read by every operation below.
        /// </summary>
        public MovimentacaoCtrcModuleService(IMovimentacaoCtrcAppService movimentacaoCtrcAppService, IUsuarioIdentity usuarioIdentity)
        {
            _movimentacaoCtrcAppService = movimentacaoCtrcAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// This operation and AtualizarDtoAsync need the same right but call different app-service
        /// methods. AtualizarDto takes the identity as its first argument instead of its last.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.MovimentacaoCtrc, Direito = (byte)EDireito.Atualizar)]
        public async Task<MovimentacaoCtrcDto> AtualizarAsync(MovimentacaoCtrcDto dto)
        {
            return await _movimentacaoCtrcAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.MovimentacaoCtrc, Direito = (byte)EDireito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _movimentacaoCtrcAppService.PesquisarAtivos(pesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// Same right and argument shape as the active search; only the app-service method differs.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.MovimentacaoCtrc, Direito = (byte)EDireito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _movimentacaoCtrcAppService.PesquisarInativos(pesquisa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.MovimentacaoCtrc, Direito = (byte)EDireito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _movimentacaoCtrcAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.MovimentacaoCtrc, Direito = (byte)EDireito.Incluir)]
        public async Task<MovimentacaoCtrcDto> AdicionarAsync(MovimentacaoCtrcDto dto)
        {
            return await _movimentacaoCtrcAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = (short)EModulo.MovimentacaoCtrc, Direito = (byte)EDireito.Atualizar)]
        public async Task<MovimentacaoCtrcDto> AtualizarDtoAsync(MovimentacaoCtrcDto dto)
        {
            return await _movimentacaoCtrcAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// Unlike the operations above, this one and Cancelar carry no Permissao attribute of their
        /// own.
        /// </summary>
        public async Task<MovimentacaoCtrcDto> ObterDtoAsync()
        {
            return await _movimentacaoCtrcAppService.ObterDto(_usuarioIdentity);
        }

        /// <summary>
        /// Cancels by CTRC reference string and returns the app-service task without awaiting it.
        /// </summary>
        public Task<MovimentacaoCtrcDto> Cancelar(string ctrcReferencia)
        {
            return _movimentacaoCtrcAppService.Cancelar(ctrcReferencia, _usuarioIdentity);
        }
    }
}
