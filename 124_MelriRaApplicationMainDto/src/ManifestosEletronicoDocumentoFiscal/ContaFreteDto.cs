/*
 * Identifies the party responsible for a freight account by a code and a document string, each
 * starting as an empty string so readers see null only if null is assigned.
 */
namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ContaFreteDto
    {
        private string _codigoResponsavel = string.Empty;
        public string CodigoResponsavel { get { return _codigoResponsavel; } set { _codigoResponsavel = value; } }

        private string _documentoResponsavel = string.Empty;
        public string DocumentoResponsavel { get { return _documentoResponsavel; } set { _documentoResponsavel = value; } }
    }
}
