/*
 * Reports a release string for the running server through a WCF operation. Obter returns "Debug"
 * when AmbienteTeste.IsValid is true, and otherwise returns the value from
 * InformacoesSistema.ObterReleaseSistema.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "versao")]
    public class VersaoServidorController : IVersaoServidorController
    {
        public ApiData<string> Obter()
        {
            var res = new ApiData<string>();

            try
            {
                res.Data = AmbienteTeste.IsValid ? "Debug" : InformacoesSistema.ObterReleaseSistema();
            }
            catch (Exception ex)
            {
                // A failure reaches the client as the exception message inside ApiData instead of
                // being thrown, and Data is left unset.
                res.Exception = ex.Message;
            }
            return res;
        }
    }
}
