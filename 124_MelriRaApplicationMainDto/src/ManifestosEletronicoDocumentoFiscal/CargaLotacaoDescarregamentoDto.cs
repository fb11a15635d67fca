/*
 * Holds the unloading location of a full-load cargo as three strings, either a CEP or a
 * latitude/longitude pair; each starts as an empty string rather than null.
 */
namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class CargaLotacaoDescarregamentoDto
    {
        private string _cep = string.Empty;
        public string Cep { get { return _cep; } set { _cep = value; } }

        private string _latitude = string.Empty;
        public string Latitude { get { return _latitude; } set { _latitude = value; } }

        private string _longitude = string.Empty;
        public string Longitude { get { return _longitude; } set { _longitude = value; } }        
    }
}
