using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// Registro Analítico das Prestações de Serviços de Comunicação (Código 21)
    /// </summary>
    public interface IRegistroD590 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária, conforme a Tabela indicada no item 4.3.1.
        /// </summary>
        [Ordem(2)]
        int CST_ICMS { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação
        /// </summary>
        [Ordem(3)]
        int CFOP { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        [Ordem(4)]
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS.
        /// </summary>
        [Ordem(5)]
        decimal VL_OPR { get; set; }

        /// <summary>
        /// Parcela correspondente ao “Valor da Base de Cálculo do ICMS” na combinação de CST_ICMS, CFOP e alíquota do ICMS.
        /// </summary>
        [Ordem(6)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>
        ///Parcela correspondente ao “Valor do ICMS” na combinação de CST_ICMS, CFOP, e alíquota do ICMS.
        /// </summary>
        [Ordem(7)]
        decimal VL_ICMS { get; set; }

        /// <summary>
        /// Parcela correspondente à parcela da base de cálculo do ICMS na combinação de CST_ICMS, CFOP e alíquota do ICMS, relativo à UF de destino
        /// </summary>
        [Ordem(8)]
        decimal VL_BC_ICMS_UF { get; set; }

        /// <summary>
        /// Parcela correspondente ao valor do ICMS devido à UF de destino na combinação de CST_ICMS, CFOP e alíquota do ICMS.
        /// </summary>
        [Ordem(9)]
        decimal VL_ICMS_UF { get; set; }

        /// <summary>
        /// Parcela correspondente 'a "Redução de Base de Cálculo do ICMS" na combinação de CST_ICMS, CFOP e aliquota do ICMS.
        /// </summary>
        [Ordem(10)]
        decimal VL_RED_BC { get; set; }

        /// <summary>
        /// Código da observação do lançamento fiscal (value do campo 02 do Registro 0460)
        /// </summary>
        [Ordem(11)]
        string COD_OBS { get; set; }
    }
}
