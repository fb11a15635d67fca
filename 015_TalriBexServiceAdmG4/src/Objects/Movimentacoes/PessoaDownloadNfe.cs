/*
 * Wraps a NumeroDocumento string fixed at construction, with no check on its content.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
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
