/*
 * Exposes species-to-account relation operations as a WCF service, each forwarding to one injected
 * application service. Both the application service and the current user identity come from the
 * constructor. Add, update and both searches cast the application service to its company-scoped
 * interfaces and pass that identity along. The two DTO reference operations use the interfaces
 * without identity and carry no permission attribute.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so each call works with the identity injected
    /// for that instance.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RelacaoEspecieContaModuleService : IRelacaoEspecieContaModuleService
    {
        private readonly IRelacaoEspecieContaAppService _relacaoEspecieContaAppService;
        /// <summary>
        /// The identity reaches add, update and the two searches, but not ObterDtoAsync or
        /// AtualizarDtoAsync.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RelacaoEspecieContaModuleService(IRelacaoEspecieContaAppService relacaoEspecieContaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _relacaoEspecieContaAppService = relacaoEspecieContaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Module 131 follows the same Direito pattern as the animal service: 1 for searching, 2
        /// for adding and 3 for updating.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 131, Direito = 3)]
        public async Task<RelacaoEspecieContaDto> AtualizarAsync(RelacaoEspecieContaDto dto)
        {
            // The identity is the last argument when adding or updating, after the DTO.
            return await ((IAtualizarEmpresaAppService<RelacaoEspecieContaDto>)_relacaoEspecieContaAppService).Atualizar(dto, _usuarioIdentity);
        }

        [ServiceKnownType(typeof(PaginaEntityDto))]
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 131, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // In the searches the identity comes first, before the search text, page and size.
            return await ((IPesquisaAtivosEmpresaAppService)_relacaoEspecieContaAppService).PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 131, Direito = 2)]
        public async Task<RelacaoEspecieContaDto> AdicionarAsync(RelacaoEspecieContaDto dto)
        {
            return await ((IAdicionarEmpresaAppService<RelacaoEspecieContaDto>)_relacaoEspecieContaAppService).Adicionar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 131, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await ((IPesquisaInativosEmpresaAppService)_relacaoEspecieContaAppService).PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// These two calls take no identity and have no permission demand of their own.
        /// </summary>
        public async Task<RelacaoEspecieContaDto> ObterDtoAsync()
        {
            return await ((IReferenciaAppService<RelacaoEspecieContaDto>)_relacaoEspecieContaAppService).ObterDto();
        }

        public async Task<RelacaoEspecieContaDto> AtualizarDtoAsync(RelacaoEspecieContaDto dto)
        {
            return await ((IReferenciaAtualizarAppService<RelacaoEspecieContaDto>)_relacaoEspecieContaAppService).PreencherDto(dto);
        }
    }
}
