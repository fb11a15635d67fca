/*
 * Declares a synchronous log-off for a user name and token id, with no return value.
 */
namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ILogOffAppService
    {
        void ExecutarLogOff(string nomeUsuario, string idToken);
    }
}
