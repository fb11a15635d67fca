/*
 * Wraps a single document-number string that is set only through the constructor and is read-only
 * afterwards.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class PessoaDownloadNfe
    {
        public PessoaDownloadNfe(string numeroDocumento)
        {
            NumeroDocumento = numeroDocumento;
        }

        public string NumeroDocumento { get; }
    }
}
