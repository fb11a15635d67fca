/*
 * Returns the price list for the calling user over a WCF endpoint by handing the per-call
 * IUsuarioIdentity to IProdutoServicoAppService.ObterPrecos and passing its ApiData result
 * straight back.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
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
    public class PrecoApiService : IPrecoApiService
    {
        private readonly IProdutoServicoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PrecoApiService(
            IProdutoServicoAppService appService,
            IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// No paging or filter arguments exist; which prices come back depends on what ObterPrecos
        /// does with the identity it receives.
        /// </summary>
        public async Task<ApiData<IEnumerable<PrecoDto>>> obterPrecos()
        {
            var data =  await _appService.ObterPrecos(_usuarioIdentity);

            return data;
        }
    }
}
