/*
 * Builds the fingerprint reader that LeitorBiometricoServiceFactory.Create returns once SetCurrent
 * installs this factory.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.LeitorBiometrico
{
    public interface ILeitorBiometricoServiceFactory
    {
        ILeitorBiometricoService Criar();
    }
}
