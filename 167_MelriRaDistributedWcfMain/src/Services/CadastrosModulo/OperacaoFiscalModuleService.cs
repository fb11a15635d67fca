/*
 * Exposes fiscal operation records as a WCF service: add, update, and paged search of active and
 * inactive records. Each method awaits one call on the injected application service and returns
 * its result. Unlike the NCMNBS, Objeto and Perfil services, no user identity is injected or
 * passed, so every call carries only the client's arguments.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enums;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// With PerCall instancing each request gets its own instance, and the single field is set once
    /// in the constructor.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class OperacaoFiscalModuleService : IOperacaoFiscalModuleService
    {
        private readonly IOperacaoFiscalAppService _operacaoFiscalAppService;

        public OperacaoFiscalModuleService(IOperacaoFiscalAppService operacaoFiscalAppService)
        {
            _operacaoFiscalAppService = operacaoFiscalAppService;
        }

        [Permissao(Modulo = (int)Modulo.CadastroOperacaoFiscal, Direito = (int)Direito.Atualizar)]
        public async Task<OperacaoFiscalDto> AtualizarAsync(OperacaoFiscalDto dto)
        {
            return await _operacaoFiscalAppService.Atualizar(dto);
        }

        /// <summary>
        /// Registers PaginaEntityDto as a known type for this operation's serialization. The
        /// inactive search below returns the same type but does not carry this attribute.
        /// </summary>
        [ServiceKnownType(typeof(PaginaEntityDto))]
        [Permissao(Modulo = (int)Modulo.CadastroOperacaoFiscal, Direito = (int)Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _operacaoFiscalAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(Modulo = (int)Modulo.CadastroOperacaoFiscal, Direito = (int)Direito.Adicionar)]
        public async Task<OperacaoFiscalDto> AdicionarAsync(OperacaoFiscalDto dto)
        {
            return await _operacaoFiscalAppService.Adicionar(dto);
        }

        [Permissao(Modulo = (int)Modulo.CadastroOperacaoFiscal, Direito = (int)Direito.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _operacaoFiscalAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
