/*
 * Holds the postal code, latitude and longitude of a loading point as plain strings. Each starts
 * as an empty string rather than null, and no parsing or range check is applied to any of them.
 */
using NClone;
using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class CargaLotacaoCarregamentoDto
    {
        public string Cep
        {
            get { return _cep; }
            set { _cep = value; }
        }
        
        public string Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }
        
        public string Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        private string _cep = string.Empty;
        private string _latitude = string.Empty;
        private string _longitude = string.Empty;
    }
}
