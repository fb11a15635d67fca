using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Analytical totals of a document, one record per combination of CST_ICMS, CFOP and ICMS rate.
    /// CST_ICMS is a 3-character numeric string with UseTrimInvert, so its padding and trimming
    /// differ from ordinary strings. CFOP is numeric with size 4. ALIQ_ICMS is nullable, so a
    /// combination can have no rate. Every amount carries two decimals.
    /// </summary>
    public interface IRegistroC190 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária, conforme a Tabela indicada
        /// no item 4.3.1
        /// </summary>
        [Field(1, 3, DataType.Numeric, UseTrimInvert = true)]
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
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor da operação na combinação de CST_ICMS, CFOP e
        /// alíquota do ICMS
        /// </summary>
        [Field(4, Decimals:2)]
        decimal VL_OPR { get; set; }

        /// <summary>
        /// Parcela correspondente a "Valor da Base de Cálculo do ICMS"
        /// da combinação de CST_ICMS, CFOP e alíquota do ICMS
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
        /// Parcela correspondente ao "Valor da base de cálculo do ICMS
        /// substituição tributária" referente às operações com ICMS ST,
        /// retido anteriormente, em que o contribuinte figure como
        /// substituto tributário, da combinação de CST_ICMS, CFOP, e
        /// alíquota do ICMS. Preenchimento opcional, sendo de
        /// responsabilidade do contribuinte o controle da informação
        /// neste campo
        /// </summary>
        [Field(7, Decimals:2)]
        decimal VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// Parcela correspondente ao "Valor do ICMS ST" creditado/debitado
        /// da combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        [Field(8, Decimals:2)]
        decimal VL_ICMS_ST { get; set; }

        /// <summary>
        /// Valor não tributado em função da redução da base de cálculo
        /// do ICMS, da combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        [Field(9, Decimals:2)]
        decimal VL_RED_BC { get; set; }

        /// <summary>
        /// Parcela correspondente ao "Valor do IPI" vinculado às
        /// operações da combinação de CST_ICMS, CFOP e alíquota do ICMS
        /// </summary>
        [Field(10, Decimals:2)]
        decimal VL_IPI { get; set; }

        /// <summary>
        /// Código da observação do lançamento fiscal 
        /// (campo 02 do Registro 0460)
        /// </summary>
        [Field(11, 6)]
        string COD_OBS { get; set; }



        /// <summary>
        /// Optional Fundo de Combate à Pobreza detail for this combination. It is a single record,
        /// not a list.
        /// </summary>
        IRegistroC191 RegistroC191 { get; set; }
        /// <summary>
        /// Creates the C191. The result is reached through RegistroC191.
        /// </summary>
        void CriarRegistroC191();
    }
}
