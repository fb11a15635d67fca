/*
 * Exposes search, create and update operations for export declarations over WCF, and each one is
 * forwarded to the application service together with the injected identity. The searches declare
 * the Acesso right, the update declares Edicao and the creation declares Cadastro, all on one
 * module. ObterDtoAsync and AtualizarDtoAsync declare no PermissaoAttribute of their own.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class DeclaracaoExportacaoModuleService : IDeclaracaoExportacaoModuleService
    {
        private readonly IDeclaracaoExportacaoAppService _declaracaoExportacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DeclaracaoExportacaoModuleService(IDeclaracaoExportacaoAppService declaracaoExportacaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _declaracaoExportacaoAppService = declaracaoExportacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Cadastros_Empresas_Declaracoes_de_Exportacao, Direito = (int)TipoPermissao.Acesso)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // pagina and tamanho are short, so page number and page size cannot exceed 32767. The
            // identity goes first in this call, while Atualizar and Adicionar take it last.
            return await _declaracaoExportacaoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Cadastros_Empresas_Declaracoes_de_Exportacao, Direito = (int)TipoPermissao.Edicao)]
        public async Task<DeclaracaoExportacaoDto> AtualizarAsync(DeclaracaoExportacaoDto dto)
        {
            return await _declaracaoExportacaoAppService.Atualizar(dto, _usuarioIdentity);
        }


        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Cadastros_Empresas_Declaracoes_de_Exportacao, Direito = (int)TipoPermissao.Acesso)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            // Same argument order and page limits as PesquisarAtivos; only the service method
            // differs.
            return await _declaracaoExportacaoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.Cadastros_Empresas_Declaracoes_de_Exportacao, Direito = (int)TipoPermissao.Cadastro)]
        public async Task<DeclaracaoExportacaoDto> AdicionarAsync(DeclaracaoExportacaoDto dto)
        {
            return await _declaracaoExportacaoAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// No PermissaoAttribute is declared, and the service task is returned without await,
        /// unlike the neighbouring methods.
        /// </summary>
        public Task<DeclaracaoExportacaoDto> ObterDtoAsync()
        {
            return _declaracaoExportacaoAppService.ObterDto(_usuarioIdentity);
        }
        
        public async Task<DeclaracaoExportacaoDto> AtualizarDtoAsync(DeclaracaoExportacaoDto dto)
        {
            // The identity comes before the DTO here, the reverse of the order Atualizar uses.
            return await _declaracaoExportacaoAppService.AtualizarDto(_usuarioIdentity, dto);
        }
    }
}
