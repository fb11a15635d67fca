/*
 * Supplies the ICrypto that CryptoFactory.Create returns, through the instance last passed to
 * SetCurrent.
 */
namespace MelriRa.Infrastructure.Crosscutting.Cryptography
{
    public interface ICryptoFactory
    {
        ICrypto Create();
    }
}
