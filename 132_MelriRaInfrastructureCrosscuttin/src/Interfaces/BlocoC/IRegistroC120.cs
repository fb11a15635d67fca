using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Contract for an import-document line under a goods document. Fields are numbered 1 to 5 in
    /// export order. The two tax values are nullable, so the PIS and COFINS amounts can stay empty
    /// when no import tax applies. NUM_ACDRAW is capped at 20 characters.
    /// </summary>
    public interface IRegistroC120 : IRegistro
    {
        /// <summary>
        /// Código do documento de importação
        /// </summary>
        [Field(1)]
        DocumentoImportacao COD_DOC_IMP { get; set; }

        /// <summary>
        /// Número do documento de importação (DI, DSI, DIRE, DIVE, etc.)
        /// </summary>
        [Field(2)]
        string NUM_DOC_IMP { get; set; }

        /// <summary>
        /// Valor do PIS pago na importação
        /// </summary>
        [Field(3, Decimals:2)]
        decimal? PIS_IMP { get; set; }

        /// <summary>
        /// Valor da COFINS pago na importação
        /// </summary>
        [Field(4, Decimals:2)]
        decimal? COFINS_IMP { get; set; }

        /// <summary>
        /// Número do ato concessório do Drawback
        /// </summary>
        [Field(5, 20)]
        string NUM_ACDRAW { get; set; }
    }
}
