namespace MelriRa.Infrastructure.Crosscutting.Cryptography
{
    /// <summary>
    /// Hands out the encryption of the factory set last with SetCurrent.
    /// </summary>
    public static class CryptoFactory
    {
        private static ICryptoFactory _current;

        public static void SetCurrent(ICryptoFactory factory)
        {
            _current = factory;
        }

        public static ICrypto Create()
        {
            return _current.Create();
        }
    }
}
