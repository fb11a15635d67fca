namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// Fingerprint image as the reader captured it.
    /// </summary>
    public class ImpressaoDigital
    {
        public ImpressaoDigital(byte[] bytes, uint largura, uint altura)
        {
            Bytes = bytes;
            Largura = largura;
            Altura = altura;
        }

        public byte[] Bytes { get; }

        public uint Largura { get; }

        public uint Altura { get; }
    }
}
