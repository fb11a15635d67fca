namespace MelriRa.Infrastructure.Crosscutting.Cryptography
{
    /// <summary>
    /// Symmetric encryption of short texts such as stored passwords and activation codes.
    /// </summary>
    public interface ICrypto
    {
        string Encrypt(string data);
        string Decrypt(string data);
    }
}
