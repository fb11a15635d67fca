namespace MelriRa.Infrastructure.Crosscutting.Wrapper
{
    /// <summary>
    /// MD5 hashes of files and texts, and the key the activation is checked with.
    /// </summary>
    public interface IHashWrapper
    {
        bool ValidarHash(string conteudo, string hash);

        byte[] CalcularHashMd5DeArquivo(string arquivo);

        string ObterChavePrivadaHabilitacao();

        string CalcularECifrarMd5DaInformacao(string informacao);

        bool DecifrarETestarMd5Informacao(string informacao, string hash);
    }
}
