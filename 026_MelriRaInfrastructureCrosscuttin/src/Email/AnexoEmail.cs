namespace MelriRa.Infrastructure.Crosscutting.Email
{
    /// <summary>
    /// File sent with an e-mail: where it lies on disk and the name the recipient sees.
    /// </summary>
    public class AnexoEmail
    {
        public AnexoEmail(string caminhoArquivo, string nomeArquivo)
        {
            CaminhoArquivo = caminhoArquivo;
            NomeArquivo = nomeArquivo;
        }

        public string CaminhoArquivo { get; }

        public string NomeArquivo { get; }
    }
}
