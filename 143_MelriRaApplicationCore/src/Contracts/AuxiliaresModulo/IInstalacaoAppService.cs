/*
 * Declares a single parameterless, synchronous installation validation with no return value.
 */
namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IInstalacaoAppService
    {
        void Validar();
    }
}
