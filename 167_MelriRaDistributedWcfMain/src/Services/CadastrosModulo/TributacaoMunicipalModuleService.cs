/*
 * Serves the municipal tax records over WCF by passing each operation to the injected municipal
 * application service. Unlike the other services, it also receives an IUsuarioIdentity through its
 * constructor and hands it to add, update and both searches, so the application layer gets the
 * caller's identity with every one of those calls. AtualizarDtoAsync is the only operation that
 * passes no identity; it returns the DTO that PreencherDto produces from the one it is given.
 */
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TributacaoMunicipalModuleService : ITributacaoMunicipalModuleService
    {
        private readonly ITributacaoMunicipalAppService _tributacaoMunicipalAppService;
        /// <summary>
        /// This identity is injected once per instance. Since instances are created per call, it
        /// holds the identity supplied for that request.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public TributacaoMunicipalModuleService(ITributacaoMunicipalAppService tributacaoMunicipalAppService, IUsuarioIdentity usuarioIdentity)
        {
            _tributacaoMunicipalAppService = tributacaoMunicipalAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuISSMunicipal, Direito = Direito.InserirAlterar)]
        public async Task<TributacaoMunicipalDto> AdicionarAsync(TributacaoMunicipalDto tributacaoMunicipalDto)
        {
            // Add and update pass the DTO first and the identity second.
            return await _tributacaoMunicipalAppService.Adicionar(tributacaoMunicipalDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuISSMunicipal, Direito = Direito.Atualizar)]
        public async Task<TributacaoMunicipalDto> AtualizarAsync(TributacaoMunicipalDto tributacaoMunicipalDto)
        {
            return await _tributacaoMunicipalAppService.Atualizar(tributacaoMunicipalDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuISSMunicipal, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // In the searches the identity is the first argument and comes ahead of the filter,
            // page and size. That is the reverse of the add and update order above, so keep this
            // order in mind when changing either signature.
            return await _tributacaoMunicipalAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.TribuISSMunicipal, Direito = Direito.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _tributacaoMunicipalAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// This method passes the DTO to PreencherDto and sends no identity with it. The result is
        /// whatever PreencherDto returns, and it may be a different object from the one passed in.
        /// </summary>
        public async Task<TributacaoMunicipalDto> AtualizarDtoAsync(TributacaoMunicipalDto dto)
        {
            return await _tributacaoMunicipalAppService.PreencherDto(dto);
        }
    }
}
