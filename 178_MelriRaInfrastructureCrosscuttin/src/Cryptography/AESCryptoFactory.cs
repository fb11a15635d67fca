/*
 * Creates a new AESCrypto on each call to meet the crypto factory interface.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography
{
    public class AESCryptoFactory : Crosscutting.Cryptography.ICryptoFactory
    {
        public Crosscutting.Cryptography.ICrypto Create()
        {
            return new AESCrypto();
        }
    }
}
