/*
 * Describes one fiscal document unloaded at a stop: its access key, an optional second barcode,
 * whether it is a CT-e, a redelivery flag, gross weight, total price and the transport units it
 * travels in. Reentrega and QuantidadeUnidadesTransporte are derived again on each read from the
 * stored flag and sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class DocumentoFiscalDescarregamentoDto
    {
        private string _chaveAcesso = string.Empty;
        public bool IsCte { get; set; }

        public string ChaveAcesso { get { return _chaveAcesso; } set { _chaveAcesso = value; } }

        private string _segundoCodigoBarras = string.Empty;
        public string SegundoCodigoBarras { get { return _segundoCodigoBarras; } set { _segundoCodigoBarras = value; } }

        public bool IndicadorReentrega { get; set; }

        private IEnumerable<UnidadeTransporteDto> _unidadesTransporte = Enumerable.Empty<UnidadeTransporteDto>();
        public IEnumerable<UnidadeTransporteDto> UnidadesTransporte { get { return _unidadesTransporte; } set { _unidadesTransporte = value; } }

        public string Reentrega => IndicadorReentrega ? "Sim" : "Não";
        /// <summary>
        /// Count() walks the stored sequence on every read; with the default empty sequence it
        /// returns 0.
        /// </summary>
        public int QuantidadeUnidadesTransporte => _unidadesTransporte.Count();
        public decimal PesoBruto { get; set; }
        public decimal PrecoTotal { get; set; }
    }
}
