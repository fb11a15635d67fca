/*
 * Returns a page of promotions over a WCF endpoint, passing the page, size and version strings
 * together with the per-call IUsuarioIdentity to IPromocaoAppService.ObterMobile and returning its
 * ApiData unchanged.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ApplicationErrorHandler]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [WebHttp]
    public class PromocaoApiService : IPromocaoApiService
    {
        private readonly IPromocaoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PromocaoApiService(
            IPromocaoAppService appService,
            IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Unlike the product listing, pagina and tamanho are not converted here; ObterMobile
        /// receives the raw strings, so parsing and any error for bad input happen there.
        /// </summary>
        public async Task<ApiData<IEnumerable<PromocaoDto>>> obter(string pagina, string tamanho, string versao)
        {
            var data = await _appService.ObterMobile(pagina, tamanho, versao, _usuarioIdentity);

            return data;
        }
    }
}
