/*
 * Exposes the self-service restaurant configuration for mobile devices over a web HTTP endpoint,
 * with a new service instance for each call. Obter asks the application service for the
 * configuration of the current user identity and wraps it in an ApiData envelope. Callers then
 * read either Data or an error message from the same shape.
 */
#region appService

using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.ConfiguracoesModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

#endregion

namespace MelriRa.Distributed.Wcf.Main.Services.MobileDevicesModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
                     ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp]
    public class ConfiguracaoApiService : IConfiguracaoApiService
    {
        private readonly IConfiguracaoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ConfiguracaoApiService(IConfiguracaoAppService appService,
            IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Any exception from the application service is caught and reduced to its message in
        /// Exception, so it never reaches the WCF error handler. On failure Data is left
        /// unassigned.
        /// </summary>
        public ApiData<AutoatendimentoRestauranteMobileDto> Obter()
        {
            var saida = new ApiData<AutoatendimentoRestauranteMobileDto>();

            try
            {
                AutoatendimentoRestauranteMobileDto dados = _appService.ObterConfiguracaoAutoatendimento(usuario: _usuarioIdentity);

                saida.Data = dados;
            }
            catch (Exception exception)
            {
                saida.Exception = exception.Message;
            }

            return saida;
        }
    }
}
