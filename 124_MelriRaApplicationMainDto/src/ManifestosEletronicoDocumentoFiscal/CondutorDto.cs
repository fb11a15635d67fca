/*
 * Holds a Documento and a Nome string for a condutor, each starting as an empty string instead of
 * null.
 */
namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class CondutorDto
    {
        private string _documento = string.Empty;
        public string Documento { get { return _documento; } set { _documento = value; } }

        private string _nome = string.Empty;
        public string Nome { get { return _nome; } set { _nome = value; } }
    }
}
