using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Analytical totals of a C350 document. CST_ICMS is an int, and CFOP is numeric with size 4.
    /// Only VL_OPR is always written. The rate, base, tax and reduction are nullable and may be
    /// left empty.
    /// </summary>
    public interface IRegistroC390 : IRegistro
    {
        /// <summary>Código da Situação Tributária, conforme a Tabela indicada no item 4.3.1</summary>
        [Field(1)]
        int CST_ICMS { get; set; }

        /// <summary>Código Fiscal de Operações e Prestações</summary>
        [Field(2, 4, DataType.Numeric)]
        int CFOP { get; set; }

        /// <summary>Alíquota do ICMS</summary>
        [Field(3, Decimals:2)]
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS</summary>
        [Field(4, Decimals:2)]
        decimal VL_OPR { get; set; }

        /// <summary>Parcela correspondente a “Valor da Base de Cálculo do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS</summary>
        [Field(5, Decimals:2)]
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>Parcela correspondente ao “Valor do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS</summary>
        [Field(6, Decimals:2)]
        decimal? VL_ICMS { get; set; }

        /// <summary>Valor não tributado em função da redução da base de cálculo do ICMS, da combinação de CST_ICMS, CFOP e alíquota do ICMS</summary>
        [Field(7, Decimals:2)]
        decimal? VL_RED_BC { get; set; }

        /// <summary>Código da observação do lançamento fiscal (campo 02 do Registro 0460)</summary>
        [Field(8, 6)]
        string COD_OBS { get; set; }
    }
}
