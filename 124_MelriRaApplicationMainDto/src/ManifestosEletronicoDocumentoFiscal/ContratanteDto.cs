/*
 * Describes a contracting party by name and document, with IsEstrangeiro flagging a foreign party;
 * both strings start empty and the flag starts false.
 */
namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ContratanteDto
    {
        public bool IsEstrangeiro { get; set; }

        private string _nome = string.Empty;
        public string Nome { get { return _nome; } set { _nome = value; } }

        private string _documento = string.Empty;
        public string Documento { get { return _documento; } set { _documento = value; } }  
    }
}
