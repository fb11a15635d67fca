using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// Calculation detail for one contribution code. The values chain into each other. The adjusted
    /// base comes from the base plus the increase and reduction adjustments. The period
    /// contribution comes from the computed value plus its adjustments, and VL_CONT_PER adds what
    /// was deferred from earlier periods. Worked example: VL_CONT_DIFER 500.00 plus
    /// VL_CONT_DIFER_ANT 120.00 gives VL_CONT_PER 620.00. The rate is given either as a percentage
    /// through ALIQ_PIS or per quantity through QUANT_BC_PIS and ALIQ_PIS_QUANT.
    /// </summary>
    public interface IRegistroM210 : IRegistro
    {
        /// <summary>
        /// Código de Contribuição Social - COFINS (Tabela 4.3.6)
        /// </summary>
        int COD_CONT { get; set; }
        /// <summary>
        /// Valor da Receita Bruta Acumulada no Período conf/ Regime de Incidência 2.0.0 [Atual: Valor total da receita de venda bruta]
        /// </summary>
        decimal VL_REC_BRT { get; set; }
        /// <summary>
        /// Base de Cálculo para Apuração da Contribuição para o PIS/PASEP]
        /// </summary>
        decimal VL_BC_CONT { get; set; }
        /// <summary>
        /// Valor do Ajuste de Acréscimo na Base de Cálculo do PIS/PASEP]
        /// </summary>
        decimal VL_AJUS_ACRES_BC_PIS { get; set; }
        /// <summary>
        /// Valor do Ajuste de Redução na Base de Cálculo do PIS/PASEP]
        /// </summary>
        decimal VL_AJUS_REDUC_BC_PIS { get; set; }
        /// <summary>
        /// Base de Cálculo Ajustada [VL_BC_CONT + VL_AJUS_ACRES_BC_PIS + VL_AJUS_REDUC_BC_PIS]
        /// </summary>
        decimal VL_BC_CONT_AJUS { get; set; }
        /// <summary>
        /// Alíquota do PIS/PASEP (em percentual)
        /// </summary>
        decimal ALIQ_PIS { get; set; }
        /// <summary>
        /// Quantidade - Base de Cálculo PIS/PASEP (em R$)
        /// </summary>
        decimal QUANT_BC_PIS { get; set; }
        /// <summary>
        /// Alíquota do PIS/PASEP (em reais)
        /// </summary>
        decimal ALIQ_PIS_QUANT { get; set; }
        /// <summary>
        /// Valor da Contribuição para o PIS/PASEP do Período
        /// </summary>
        decimal VL_CONT_APUR { get; set; }
        /// <summary>
        /// Valor do Ajuste de Acréscimo da Contribuição para o PIS/PASEP
        /// </summary>
        decimal VL_AJUS_ACRES { get; set; }
        /// <summary>
        /// Valor do Ajuste de Redução da Contribuição para o PIS/PASEP
        /// </summary>
        decimal VL_AJUS_REDUC { get; set; }
        /// <summary>
        /// Valor da Cont no Período [VL_CONT_APUR + VL_AJUS_ACRES + VL_AJUS_REDUC]
        /// </summary>
        decimal VL_CONT_DIFER { get; set; }
        /// <summary>
        /// Valor de Cont a Recolher Diferida em Períodos Anteriores
        /// </summary>
        decimal VL_CONT_DIFER_ANT { get; set; }
        /// <summary>
        /// Valor de Cont a Recolher no Período [VL_CONT_DIFER + VL_CONT_DIFER_ANT]
        /// </summary>
        decimal VL_CONT_PER { get; set; }
        /// <summary>
        /// Lista de Registros .
        /// </summary>
        List<IRegistroM210> RegistroM210 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M210
        /// </summary>
        /// <returns></returns>
        IRegistroM210 CriarRegistroM210();
        /// <summary>
        /// Adiciona uma nova instância de Registro M210 a lista de Registros M210
        /// </summary>
        /// <param name="registroM210"></param>
        void AdicionarRegistroM210(IRegistroM210 registroM210);
    }
}
