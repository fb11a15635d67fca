/*
 * Exposes product/service listing and stock lookup over a WCF endpoint, delegating both to
 * IProdutoServicoMobileAppService. The listing operation turns its string query arguments into
 * typed values before the call and adds the caller's IUsuarioIdentity; the stock lookup forwards
 * its reference string unchanged.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ApplicationErrorHandler]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [WebHttp]
    public class ProdutoServicoApiService : IProdutoServicoApiService
    {
        private readonly IProdutoServicoMobileAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ProdutoServicoApiService(
            IProdutoServicoMobileAppService appService,
            IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<ApiData<IEnumerable<ProdutoServicoEmpresaMobileDto>>> obter(string pagina, string tamanho, string dataHora, string comImagens)
        {
            // Convert treats a null pagina or tamanho as 0 and a null comImagens as false;
            // non-numeric text throws FormatException, and pagina above 32767, such as "40000",
            // throws OverflowException. comImagens accepts only "true" or "false", ignoring case,
            // so "1" throws FormatException before Obter is reached.
            var data = await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(tamanho), dataHora.ToTimeSpan(), Convert.ToBoolean(comImagens), _usuarioIdentity);

            return data;
        }

        public async Task<ApiData<EstoqueMobileDto>> obterEstoque(string estoqueReferencia)
        {
            var data = await _appService.ObterEstoque(estoqueReferencia);

            return data;
        }
    }
}
