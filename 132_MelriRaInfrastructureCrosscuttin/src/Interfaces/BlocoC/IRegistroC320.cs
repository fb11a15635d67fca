using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;


namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Analytical record of a C300 summary. Unlike C190, CST_ICMS here is a plain int with no size,
    /// so leading zeros in the code are not kept by the type. ALIQ_ICMS is nullable. The operation,
    /// base, tax and reduction amounts are always written with two decimals. COD_OBS is capped at 6
    /// characters.
    /// </summary>
    public interface IRegistroC320 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária, conforme a Tabela indicada
        /// </summary>
        [Field(1)]
        int CST_ICMS { get; set; }

        /// <summary>
        /// Código Fiscal de Operações e Prestações
        /// </summary>
        [Field(2, 4, DataType.Numeric)]
        int CFOP { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        [Field(3, Decimals:2)]
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor da operação na combinação de CST_ICMS, CFOP e
        /// alíquota do ICMS
        /// </summary>
        [Field(4, Decimals:2)]
        decimal VL_OPR { get; set; }

        /// <summary>
        /// Parcela correspondente a "Valor da Base de Cálculo do ICMS"
        /// da combinação de CST_ICMS, CFOP, e alíquota do ICMS
        /// </summary>
        [Field(5, Decimals:2)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Parcela correspondente ao "Valor do ICMS" da combinação de
        /// CST_ICMS, CFOP, e alíquota do ICMS
        /// </summary>
        [Field(6, Decimals:2)]
        decimal VL_ICMS { get; set; }

        /// <summary>
        /// Valor não tributado em função da redução da base de cálculo do
        /// ICMS, da combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        [Field(7, Decimals:2)]
        decimal VL_RED_BC { get; set; }

        /// <summary>
        /// Código da observação do lançamento fiscal
        /// campo 02 do Registro 0460
        /// </summary>
        [Field(8, 6)]
        string COD_OBS { get; set; }


        /// <summary>
        /// Item totals behind this analytical combination.
        /// </summary>
        List<IRegistroC321> RegistroC321 { get; set; }
        /// <summary>
        /// Returns a new C321 for the caller to add.
        /// </summary>
        IRegistroC321 CriarRegistroC321();
        /// <summary>
        /// Appends an item total to RegistroC321.
        /// </summary>
        void AdicionarRegistroC321(IRegistroC321 registroC321);
    }
}
