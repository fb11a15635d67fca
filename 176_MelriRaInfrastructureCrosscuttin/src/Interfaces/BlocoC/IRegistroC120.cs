using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C120: Operações de importação (código 01)
    /// </summary>
    public interface IRegistroC120 : IRegistro
    {
        /// <summary>
        /// 02 – COD_DOC_IMP N --2 N Documento de importação (Tabela 4.3.9)
        /// </summary>
        DocumentoImportacao COD_DOC_IMP { get; set; }

        /// <summary>
        /// 03 – NUM_DOC_IMP C - 1-20 N Número do documento de importação
        /// </summary>
        string NUM_DOC_IMP { get; set; }

        /// <summary>
        /// 04 – PIS_IMP N --15 OC Valor do PIS/PASEP pago na importação
        /// </summary>
        decimal? PIS_IMP { get; set; }

        /// <summary>
        /// 05 – COFINS_IMP N --15 OC Valor da COFINS pago na importação
        /// </summary>
        decimal? COFINS_IMP { get; set; }

        /// <summary>
        /// 06 – NUM_ACDRAW C – 11 OC Número do ato concessório do Regime Aduaneiro de
        /// Drawback
        /// </summary>
        string NUM_ACDRAW { get; set; }
    }
}
