namespace MelriRa.Infrastructure.Crosscutting.Criptografia
{
    /// <summary>
    /// Algoritimo Hash
    /// </summary>
    public enum AlgoritimoHash
    {
        SHA1,
        SHA256, 
        SHA384,
        SHA512,
        Md5
    }

    /// <summary>
    /// Tamanho de Chave Crypt
    /// </summary>
    public enum TamanhoChave
    {
        /// <summary>
        /// 512 Bit
        /// </summary>
        Bits512,
        
        /// <summary>
        /// 1024 Bit
        /// </summary>
        Bits1024,

        /// <summary>
        /// 2048 Bit
        /// </summary>
        Bits2048
    }
}
