/*
 * Offers a WebHttp API for user login, token renewal and logoff, plus paged listings of users and
 * companies. autenticar and revalidar read credentials from request headers and both feed
 * ValidarUsuario. That method checks company access, runs IHabilitacaoAppService.Validar with the
 * online-token count, then loads roles, and only then issues a token. Any failure inside
 * ValidarUsuario comes back as a message in the ApiData result instead of a fault.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp]
    public class UsuariosApiService : IUsuariosApiService
    {
        private readonly ITokenAppService _tokenAppService;
        private readonly IUsuarioAppService _usuarioAppService;
        private readonly IPessoaAppService _pessoaAppService;
        private readonly IHabilitacaoAppService _habilitacaoAppService;

        public UsuariosApiService(
            IUsuarioAppService usuarioAppService,
            IHabilitacaoAppService habilitacaoAppService,
            ITokenAppService tokenAppService,
            IPessoaAppService pessoaAppService)
        {
            _usuarioAppService = usuarioAppService;
            _habilitacaoAppService = habilitacaoAppService;
            _tokenAppService = tokenAppService;
            _pessoaAppService = pessoaAppService;
        }

        /// <summary>
        /// Returns a constant true without touching any dependency, so a success shows only that
        /// the endpoint answered.
        /// </summary>
        public ApiData<bool> testar()
        {
            return new ApiData<bool> { Data = true };
        }

        /// <summary>
        /// The page and size stay strings and are passed on unparsed.
        /// </summary>
        public async Task<ApiData<IEnumerable<Application.Main.Dto.Cadastros.Mobile.UsuarioMobileDto>>> obter(string pagina, string tamanho)
        {
            return await _usuarioAppService.Obter(pagina, tamanho);
        }

        public async Task<ApiData<IEnumerable<Application.Main.Dto.Mobiles.EmpresaMobileDto>>> emitentes(string pagina, string tamanho)
        {
            return await _pessoaAppService.Emitentes(pagina, tamanho);
        }

        public async Task<ApiData<string>> autenticar()
        {
            // A missing header yields null from the header collection, and that null flows into
            // ValidarUsuario unchanged.
            var headers = WebOperationContext.Current.IncomingRequest.Headers;
            var nomeUsuario = headers["nome-usuario"];
            var senha = headers["senha"];
            var idEmpresa = headers["id-empresa"];

            // Passing string.Empty here, where revalidar passes the token header, is the only
            // difference between the two calls.
            return await ValidarUsuario(idEmpresa, nomeUsuario, senha, string.Empty);
        }

        public async Task<ApiData<string>> revalidar()
        {
            var headers = WebOperationContext.Current.IncomingRequest.Headers;
            var nomeUsuario = headers["nome-usuario"];
            var senha = headers["senha"];
            var idEmpresa = headers["id-empresa"];

            var validationKey = headers["token"];

            return await ValidarUsuario(idEmpresa, nomeUsuario, senha, validationKey);
        }

        public async Task ExecutarLogOff(string nomeUsuario, string token)
        {
            // RemoverToken runs on a task started by Task.Factory.StartNew and is awaited, so the
            // caller resumes after it finishes and its exceptions surface on the returned task.
            await Task.Factory.StartNew(() => _tokenAppService.RemoverToken(nomeUsuario, token));
        }

        private async Task<ApiData<string>> ValidarUsuario(
            string idEmpresa, string nomeUsuario, string senha, string validationKey)
        {
            var result = new ApiData<string>();

            try
            {
                var perfis = await _usuarioAppService.ObterPerfis(nomeUsuario);
                // A user with no profile for the requested company is rejected here, before
                // ObterRoles receives the password.
                if (!perfis.Any(perfil => perfil.Empresa.Id.Equals(idEmpresa)))
                    throw new Exception("Usuário não autorizado a fazer login na empresa selecionada.");

                // The online-token count is read before AdicionarToken runs, so the token this
                // call creates is not yet included.
                _habilitacaoAppService.Validar(idEmpresa, _tokenAppService.ObterNumeroTokensOnline(idEmpresa, validationKey));

                var roles = await _usuarioAppService.ObterRoles(nomeUsuario, senha);

                var token = _tokenAppService.AdicionarToken(idEmpresa, nomeUsuario, roles, validationKey);
                result.Data = token;
            }
            catch (Exception ex)
            {
                // Every exception, including the rejection thrown above, is reduced to its
                // message; Data stays null and the method returns normally.
                result.Exception = ex.Message;
            }

            return result;
        }
    }
}
