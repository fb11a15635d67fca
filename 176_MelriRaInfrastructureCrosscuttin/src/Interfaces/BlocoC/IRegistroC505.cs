using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C505: outras operações com incidência do PIS/PASEP e da COFINS
    /// </summary>
    public interface IRegistroC505 : IRegistro
    {
        /// <summary>
        /// 02 - CST_COFINS N 2 - N Código da Situação Tributária referente ao COFINS, conforme a tabela indicada no item 4.3.4.
        /// </summary>
        int CST_COFINS { get; set; }

        /// <summary>
        /// 03 - VL_ITEM N - - N Valor total do item.
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 04 - NAT_BC_CRED C - 02 N Código da Base de Cálculo do Crédito, conforme a Tabela 4.3.7.
        /// </summary>
        CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        /// <summary>
        /// 05 - VL_BC_COFINS N - - N Valor da base de cálculo da contribuição.
        /// </summary>
        decimal VL_BC_COFINS { get; set; }

        /// <summary>
        /// 06 - ALIQ_COFINS N (6) Alíquota da contribuição (em percentual).
        /// </summary>
        decimal ALIQ_COFINS { get; set; }

        /// <summary>
        /// 07 - VL_COFINS N - - N Valor da Contribuição.
        /// </summary>
        decimal VL_COFINS { get; set; }

        /// <summary>
        /// 08 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada.
        /// </summary>
        string COD_CTA { get; set; }
    }
}
