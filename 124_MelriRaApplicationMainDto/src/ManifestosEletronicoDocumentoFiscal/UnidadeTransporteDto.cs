/*
 * Holds one transport unit's type, identification, seal numbers, cargo units and apportioned
 * quantity, and derives its seal and cargo-unit counts on each read. The sequences default to
 * empty, so both counts are 0 until something is assigned.
 */
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class UnidadeTransporteDto
    {
        #region Propriedades
        public int TipoUnidadeTransporte { get; set; }
        public string IdentificacaoUnidadeTransporte { get; set; } = string.Empty;
        public IEnumerable<string> LacresUnidadeTransporte { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<UnidadeCargaDto> UnidadesCarga { get; set; } = Enumerable.Empty<UnidadeCargaDto>();
        public decimal QuantidadeRateadaUnidadeTransporte { get; set; }
        #endregion Propriedades
        #region Propriedades Calculadas
        /// <summary>
        /// Count() walks the current sequence on every read and nothing is cached. With the empty
        /// default this gives 0, and a null assignment makes Count() throw ArgumentNullException.
        /// </summary>
        public int QuantidadeLacres => LacresUnidadeTransporte.Count();
        public int QuantidadeUnidadesCarga => UnidadesCarga.Count();
        #endregion Propriedades Calculadas
    }
}
