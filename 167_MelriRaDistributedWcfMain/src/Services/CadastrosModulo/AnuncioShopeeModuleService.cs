/*
 * Forwards paged search of active or inactive ads, plus add and update, to the injected app
 * service and returns its result unchanged. Every call also passes the injected current-user
 * identity. Each operation demands a right on the AnunciosShopee module.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AnuncioShopeeModuleService : IAnuncioShopeeModuleService
    {
        /// <summary>
        /// Because of PerCall, this identity is injected into each fresh instance, so it belongs to
        /// the request being served.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IAnuncioShopeeAppService _appService;

        public AnuncioShopeeModuleService(IUsuarioIdentity usuarioIdentity, IAnuncioShopeeAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AnunciosShopee, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The searches pass the identity as the first argument.
            var retorno = await _appService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AnunciosShopee, Direito = (int)Direitos.Editar)]
        public async Task<AnuncioDto> AtualizarAsync(AnuncioDto dto)
        {
            // The writes pass the identity after the DTO, so argument order differs from the
            // searches and must be kept when editing these calls.
            var retorno = await _appService.Atualizar(dto, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AnunciosShopee, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            var retorno = await _appService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);

            return retorno;
        }

        /// <summary>
        /// Adding has its own Adicionar right, separate from the Editar right used for updates.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = (int)Modulos.AnunciosShopee, Direito = (int)Direitos.Adicionar)]
        public async Task<AnuncioDto> AdicionarAsync(AnuncioDto dto)
        {
            var retorno = await _appService.Adicionar(dto, _usuarioIdentity);
            return retorno;
        }
    }
}
