using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Analytical totals of a reduction. VL_OPR, VL_BC_ICMS and VL_ICMS are non-nullable, so they
    /// are always written, 0.00 when empty. Only ALIQ_ICMS can be omitted.
    /// </summary>
    public interface IRegistroC490 : IRegistro
    {
        /// <summary>Código da Situação Tributária, conforme a Tabela disciplinada pelo Convênio SINIEF</summary>
        [Field(1)]
        int CST_ICMS { get; set; }

        /// <summary>Código Fiscal de Operação e Prestação</summary>
        [Field(2, 4, DataType.Numeric)]
        int CFOP { get; set; }

        /// <summary>Alíquota do ICMS</summary>
        [Field(3, Decimals:2)]
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>Valor da Operação Acumulado na combinação de CST_ICMS, CFOP e alíquota do ICMS</summary>
        [Field(4, Decimals:2)]
        decimal VL_OPR { get; set; }

        /// <summary>Parcela acumulada correspondente a “Valor da Base de Cálculo do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS</summary>
        [Field(5, Decimals:2)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>Parcela acumulada correspondente ao “Valor do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS</summary>
        [Field(6, Decimals:2)]
        decimal VL_ICMS { get; set; }

        /// <summary>Código da observação do lançamento fiscal (campo 02 do Registro 0460)</summary>
        [Field(7, 6)]
        string COD_OBS { get; set; }
    }
}
