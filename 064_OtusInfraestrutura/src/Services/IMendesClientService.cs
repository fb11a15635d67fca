/*
 * Creates a new ApiIMendesService on each call, passing it the proxy returned by
 * DadosSistema.ObterProxy.
 */
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class IMendesClientService : IIMendesClientService
    {
        public ApiIMendesService CriarApi()
        {
            return new ApiIMendesService(DadosSistema.ObterProxy());
        }
    }
}
