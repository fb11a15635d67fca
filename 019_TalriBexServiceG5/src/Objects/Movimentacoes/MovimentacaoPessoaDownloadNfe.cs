/*
 * One document number, with its type, tied to an NF-e identification record.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoPessoaDownloadNfe
    {
        public int Id { get; set; }
        public string NumeroDocumento { get; set; }
        public Documento TipoDocumento { get; set; }
        public int MovimentacaoIdentificacaoNfeId { get; set; }
    }
}
