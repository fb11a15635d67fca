/*
 * Empty abstract base that IdBio derives from; it declares no members.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.LeitorBiometrico
{
    public abstract class LeitorBiometrico
    {
    }
}
