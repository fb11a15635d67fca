/*
 * Contract with a single parameterless, synchronous operation for cashback expiration processing.
 */
namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ICashbackExpiracaoAppService
    {
        void ProcessarExpiracaoCashback();
    }
}
