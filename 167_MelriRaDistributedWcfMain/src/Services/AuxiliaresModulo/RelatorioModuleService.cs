/*
 * Manages a user's favourite reports and a set of report parameter templates, all under the same
 * module 70 right code. Favourites are tied to the caller by passing IUsuarioIdentity to
 * IRelatorioAppService. The template operations pass only the DTO, so they name no user, in line
 * with the shared-template region title. Reads await asynchronous calls, while writes are
 * synchronous void calls that finish before WCF replies.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RelatorioModuleService : IRelatorioModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IRelatorioAppService _relatorioAppService;

        public RelatorioModuleService(IUsuarioIdentity usuarioIdentity, IRelatorioAppService relatorioAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _relatorioAppService = relatorioAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public async Task<IEnumerable<RelatorioFavoritoDto>> ObterRelatoriosFavoritosPorUsuario()
        {
            // Only the identity selects whose favourites come back; there is no user parameter
            // that could name anyone else.
            return await _relatorioAppService.ObterRelatoriosFavoritosPorUsuario(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public void AdicionarRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto)
        {
           // The identity is sent with the DTO, so the application layer knows which user's
           // favourites to change.
           _relatorioAppService.AdicionarRelatorioFavorito(relatorioFavoritoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public void RemoverRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto)
        {
            _relatorioAppService.RemoverRelatorioFavorito(relatorioFavoritoDto, _usuarioIdentity);
        }

        #region Template de parametros compartilhado

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public async Task<IEnumerable<RelatorioParametroTemplateDto>> ObterTemplatesParametros()
        {
            // The call takes no arguments, so at this layer the result cannot vary with the
            // caller.
            return await _relatorioAppService.ObterTemplatesParametros();
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public void SalvarTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            _relatorioAppService.SalvarTemplateParametros(relatorioParametroTemplateDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public void RemoverTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            _relatorioAppService.RemoverTemplateParametros(relatorioParametroTemplateDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 70, Direito = 1)]
        public void RegistrarUsoTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto)
        {
            // Like the other template writes, this call is synchronous and sends only the DTO,
            // with no identity.
            _relatorioAppService.RegistrarUsoTemplateParametros(relatorioParametroTemplateDto);
        }

        #endregion
    }
}
