/*
 * Contract for the 1900 record: settable text and decimal fields, and a COD_SIT typed by its own
 * 1900-specific enum. Five nullable ints, SUB_SER, QUANT_DOC, CST_PIS, CST_COFINS and CFOP, may be
 * left unset.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1
{
    public interface IRegistro1900 : IRegistro
    {
        string CNPJ { get; set; }
        string COD_MOD { get; set; }
        string SER { get; set; }
        int? SUB_SER { get; set; }
        SituacaoDoDocumentoFiscalRegistro1900 COD_SIT { get; set; }
        decimal VL_TOT_REC { get; set; }
        int? QUANT_DOC { get; set; }
        int? CST_PIS { get; set; }
        int? CST_COFINS { get; set; }
        int? CFOP { get; set; }
        string INF_COMPL { get; set; }
        string COD_CTA { get; set; }
    }
}
