/*
 * Creates a new IdBioService, and with it a new IdBio reader wrapper, on every Criar call.
 */
using MelriRa.Infrastructure.Crosscutting.Service.LeitorBiometrico;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.LeitorBiometrico
{
    public class LeitorBiometricoIdBioServiceFactory : ILeitorBiometricoServiceFactory
    {
        public ILeitorBiometricoService Criar()
        {
            return new IdBioService();
        }
    }
}
