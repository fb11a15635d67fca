using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// PIS totals for the period. Several fields follow from the others, as the formulas in their
    /// comments show, so when one input changes the dependent totals have to be worked out again.
    /// Worked example: non-cumulative due 1000.00, less 100.00 withheld, less 50.00 of other
    /// deductions, leaves VL_CONT_NC_REC 850.00. Adding a cumulative 200.00 gives VL_TOT_CONT_REC
    /// 1050.00. Every field is a non-nullable decimal, so an unused regime reads 0.
    /// </summary>
    public interface IRegistroM200 : IRegistro
    {
        /// <summary>
        /// Valor total da Contribuição para o PIS/PASEP do Período no Regime Não-Cumulativo (Versão 2.0.0). [VL_TOT_CONT_APUR + VL_TOT_AJ_ACRESC + VL_TOT_CONT_REC_NAO_CUM + VL_TOT_AJ_REDUC(-)]
        /// </summary>
        decimal VL_TOT_CONT_NC_PER { get; set; }
        /// <summary>
        /// Valor total dos créditos descontados no período [VL_TOT_CRED_DESC_CTA_FIN + VL_TOT_CRED_DESC_DEMAIS]
        /// </summary>
        decimal VL_TOT_CRED_DESC { get; set; }
        /// <summary>
        /// Valor total dos créditos descontados no período anterior
        /// </summary>
        decimal VL_TOT_CRED_DESC_ANT { get; set; }
        /// <summary>
        /// Valor total da Contribuição para o PIS/Pasep Devida até o Período no Regime Não-Cumulativo (Versão 2.0.0). [•VL_TOT_CONT_NC_PER (+) VL_TOT_CRED_DESC (-) VL_TOT_CRED_DESC_ANT]
        /// </summary>
        decimal VL_TOT_CONT_NC_DEV { get; set; }
        /// <summary>
        /// Valor total do PIS/Pasep retido na fonte (Versão 2.0.0).
        /// </summary>
        decimal VL_RET_NC { get; set; }
        /// <summary>
        /// Valor total de outras deduções no período[VL_OUT_DED_CTA_FIN + VL_OUT_DED_DEMAIS]
        /// </summary>
        decimal VL_OUT_DED_NC { get; set; }
        /// <summary>
        /// Valor Total da Contribuição para o PIS/Pasep submetida a Pagamento ou a Recolhimento no Período no Regime Não-Cumulativo (Versão 2.0.0). [VL_TOT_CONT_NC_DEV(-) VL_RET_NC(-) VL_OUT_DED_NC(-)]
        /// </summary>
        decimal VL_CONT_NC_REC { get; set; }
        /// <summary>
        /// Valor total da Contribuição para o PIS/Pasep do Período no Regime Cumulativo. [VL_TOT_CONT_APUR + VL_TOT_AJ_ACRESC + VL_TOT_CONT_REC_CUM + VL_TOT_AJ_REDUC(-)]
        /// </summary>
        decimal VL_TOT_CONT_CUM_PER { get; set; }
        /// <summary>
        /// Valor total do PIS/Pasep retido na fonte no regime cumulativo.
        /// </summary>
        decimal VL_RET_CUM { get; set; }
        /// <summary>
        /// Valor total de outras deduções no período no regime cumulativo
        /// </summary>
        decimal VL_OUT_DED_CUM { get; set; }
        /// <summary>
        /// Valor Total da Contribuição para o PIS/Pasep em Reg Cumulativo submetida a Pagamento ou a Recolhimento no Período. [VL_TOT_CONT_CUM_PER(-) VL_RET_CUM(-) VL_OUT_DED_CUM(-)]
        /// </summary>
        decimal VL_CONT_CUM_REC { get; set; }
        /// <summary>
        /// Valor Total da Contribuição para o PIS/Pasep submetida a Pagamento ou Recolhimento no Período no Regime Não-Cumulativo e no Regime Cumulativo. [VL_TOT_CONT_NC_REC + VL_TOT_CONT_CUM_REC]
        /// </summary>
        decimal VL_TOT_CONT_REC { get; set; }
        /// <summary>
        /// Lista de Registros .
        /// </summary>
        List<IRegistroM200> RegistroM200 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M200
        /// </summary>
        /// <returns></returns>
        IRegistroM200 CriarRegistroM200();
        /// <summary>
        /// Adiciona uma nova instância de Registro M200 a lista de Registros M200
        /// </summary>
        /// <param name="registroM200"></param>
        void AdicionarRegistroM200(IRegistroM200 registroM200);
    }
}
