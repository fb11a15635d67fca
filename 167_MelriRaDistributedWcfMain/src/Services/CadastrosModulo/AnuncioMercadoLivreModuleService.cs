/*
 * Exposes Mercado Livre listing operations as a WCF service. Each operation first passes its
 * permission attribute, then forwards its arguments and the injected user identity to the
 * application service and returns that result unchanged. PerCall instancing gives every request a
 * fresh instance, so the fields carry no state between calls.
 */
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.ServiceModel;


namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// Modulo de Cadastro para anúncio do Mercado Livre
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AnuncioMercadoLivreModuleService: IAnuncioMercadoLivreModuleService
    {
        /// <summary>
        /// Identity of the calling user. It is handed on with every forwarded call and never read
        /// here.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IAnuncioMercadoLivreAppService _appService;

        public AnuncioMercadoLivreModuleService(IUsuarioIdentity usuarioIdentity, IAnuncioMercadoLivreAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        /// <summary>
        /// Both searches and AtualizarDtoAsync demand Direito 1 of Modulo 115, adding demands 2 and
        /// updating demands 3. Changing a value changes which users may call the operation.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 115, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _appService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 115, Direito = 3)]
        public async Task<AnuncioDto> AtualizarAsync(AnuncioDto dto)
        {
            // Here the application service takes the identity after the DTO, but in the search
            // calls it comes before the other arguments, so keep each order when editing.
            return await _appService.Atualizar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 115, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _appService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 115, Direito = 2)]
        public async Task<AnuncioDto> AdicionarAsync(AnuncioDto dto)
        {
            return await _appService.Adicionar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 115, Direito = 1)]
        public Task<AnuncioDto> AtualizarDtoAsync(AnuncioDto dto)
        {
            // The task is returned without awaiting it. An exception thrown synchronously by
            // AtualizarDto therefore reaches the caller directly rather than inside the task.
            return _appService.AtualizarDto(_usuarioIdentity, dto);
        }
    }
}
