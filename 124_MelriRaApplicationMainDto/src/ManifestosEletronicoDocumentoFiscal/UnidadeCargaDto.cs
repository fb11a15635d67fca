/*
 * Describes one load unit: a type code, an identifier, its seals and the quantity allotted to it.
 * The identifier and the seal sequence start non-null and reject null, and the seal count is
 * derived from the sequence on each read.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using NullGuard;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class UnidadeCargaDto
    {
        public int TipoUnidadeCarga { get; set; }

        private string identificacaoUnidadeCargaField = string.Empty;
        public string IdentificacaoUnidadeCarga
        {
            get
            {
                return identificacaoUnidadeCargaField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                identificacaoUnidadeCargaField = value;
            }
        }

        /// <summary>
        /// Starts as an empty sequence and refuses null, so QuantidadeLacres can call Count()
        /// without a null check.
        /// </summary>
        private IEnumerable<string> lacresUnidadeCargaField = Enumerable.Empty<string>();
        public IEnumerable<string> LacresUnidadeCarga
        {
            get
            {
                return lacresUnidadeCargaField;
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                lacresUnidadeCargaField = value;
            }
        }

        /// <summary>
        /// Holds the share of the quantity allotted to this unit, with no range check.
        /// </summary>
        public decimal QuantidadeRateadaUnidadeCarga { get; set; }

        /// <summary>
        /// Counted again on each read; for example, seals {"L1", "L2"} give 2. If a lazy query was
        /// assigned, it is re-run every time this property is read.
        /// </summary>
        public int QuantidadeLacres => LacresUnidadeCarga.Count();
    }
}
