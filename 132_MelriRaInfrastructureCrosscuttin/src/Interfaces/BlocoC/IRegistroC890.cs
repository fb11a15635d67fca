using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Analytical totals of a C860 summary, laid out like C850: CST_ICMS is a 5-character numeric
    /// string, CFOP has size 4, and the amounts are non-nullable with two decimals. COD_OBS is
    /// capped at 6 characters.
    /// </summary>
    public interface IRegistroC890 : IRegistro
    {

        /// <summary>
        /// Código da situação tributária relativa ao ICMS, conforme a Tabela indicada no item 4.3.1
        /// </summary>
        [Field(1, 5, DataType.Numeric, UseTrimInvert = true)]
        string CST_ICMS { get; set; }

        /// <summary>
        /// Código Fiscal de Operações e Prestações
        /// </summary>
        [Field(2, 4, DataType.Numeric)]
        int CFOP { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        [Field(3, Decimals:2)]
        decimal ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        [Field(4, Decimals:2)]
        decimal VL_OPR { get; set; }

        /// <summary>
        /// Parcela correspondente a “Valor da Base de Cálculo do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS
        /// </summary>
        [Field(5, Decimals:2)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Parcela correspondente ao “Valor do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS
        /// </summary>
        [Field(6, Decimals:2)]
        decimal VL_ICMS { get; set; }

        /// <summary>
        /// Código da observação do lançamento fiscal (campo 02 do Registro 0460)
        /// Obs: Pode incluir o CSOSN desde que digite o código das 
        /// observações de operações e prestações conforme Tabela publicada na Instrução Normativa , item 4.3.1 Tabela Complementar
        /// </summary>
        [Field(7, 6)]
        string COD_OBS { get; set; }
    }
}
