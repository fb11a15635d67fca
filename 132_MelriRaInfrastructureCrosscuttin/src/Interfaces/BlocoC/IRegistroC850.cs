using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Analytical totals of a CF-e. CST_ICMS is a 5-character numeric string with UseTrimInvert, so
    /// any leading zeros in the code are kept as text. Every amount is non-nullable with two
    /// decimals.
    /// </summary>
    public interface IRegistroC850 : IRegistro
    {
        /// <summary>Código da Situação Tributária, conforme a Tabela disciplinada pelo Convênio SINIEF, com 5 dígitos, sendo os 2 primeiros com a Origem da mercadoria alterado de acordo com a Resolução do Senado 13/2012</summary>
        [Field(1, 5, DataType.Numeric, UseTrimInvert = true)]
        string CST_ICMS { get; set; }

        /// <summary>Código Fiscal de Operação e Prestação</summary>
        [Field(2, 4, DataType.Numeric)]
        int CFOP { get; set; }

        /// <summary>Alíquota do ICMS</summary>
        [Field(3, Decimals: 2)]
        decimal ALIQ_ICMS { get; set; }

        /// <summary>Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS</summary>
        [Field(4, Decimals: 2)]
        decimal VL_OPR { get; set; }

        /// <summary>Parcela correspondente a “Valor da Base de Cálculo do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS</summary>
        [Field(5, Decimals: 2)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>Parcela correspondente ao “Valor do ICMS” da combinação de CST_ICMS, CFOP, e alíquota do ICMS</summary>
        [Field(6, Decimals: 2)]
        decimal VL_ICMS { get; set; }

        /// <summary>Código da observação do lançamento fiscal (campo 02 do Registro 0460)</summary>
        [Field(7, 6)]
        string COD_OBS { get; set; }

    }
}
