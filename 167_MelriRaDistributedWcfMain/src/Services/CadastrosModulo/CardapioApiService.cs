/*
 * Publishes the mobile menu list as a WCF service. Its single operation passes the requested
 * version string and the caller's identity to the application service and returns the ApiData
 * wrapper as it comes back. Unlike the module services, the class carries WebHttpAttribute instead
 * of a Protected attribute, and the operation demands no permission.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;


namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// Modulo de Cadastro para  Cardapio
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute]
    public class CardapioApiService : ICardapioApiService
    {
        private readonly ICardapioAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;
        public CardapioApiService(ICardapioAppService appService,IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }
        /// <summary>
        /// The lowercase name is fixed by ICardapioApiService, so renaming it here alone breaks the
        /// implementation.
        /// </summary>
        public async Task<ApiData<IEnumerable<CardapioMobileDto>>> obter(string versao)
        {
            return await _appService.ObterMobile(versao, _usuarioIdentity);
        }
    }
}
