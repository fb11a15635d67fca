/*
 * Serves a paged list of DepartamentoMobileDto records to HTTP clients through one WCF operation.
 * The class is marked WebHttp instead of Protected, and its operation has no PermissaoAttribute.
 * WCF builds one instance per call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler, WebHttp]
    public class DepartamentoApiService :  IDepartamentoApiService
    {

        private readonly IDepartamentoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DepartamentoApiService(IDepartamentoAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Both paging values arrive as raw strings and are forwarded unparsed, together with the
        /// caller identity. The app service decides how they are read and wraps the page in
        /// ApiData.
        /// </summary>
        public async Task<ApiData<IEnumerable<DepartamentoMobileDto>>> obter(string pagina, string tamanho)
        {
            return await _appService.Obter(pagina, tamanho,_usuarioIdentity);
        }

    }
}
