using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C501: itens do documento (código 06), nota fiscal/conta de energia elétrica(código 06), nota fiscal/conta de fornecimento d’água canalizada
    ///(código 29) e nota fiscal conta de fornecimento de gás (código28).
    /// </summary>
    public interface IRegistroC501 : IRegistro
    {
        /// <summary>
        /// 02 - CST_PIS N 2 - N Código da Situação Tributária referente ao PIS, conforme a
        /// tabela indicada no item 4.3.3.
        /// </summary>
        int CST_PIS { get; set; }

        /// <summary>
        /// 03 - VL_ITEM N - N Valor total do item.
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 04 - NAT_BC_CRED C - 02 N Código da Base de Cálculo do Crédito, conforme a Tabela 4.3.7.
        /// </summary>
        CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        /// <summary>
        /// 05 - VL_BC_PIS N - - N Valor da base de cálculo da contribuição.
        /// </summary>
        decimal VL_BC_PIS { get; set; }

        /// <summary>
        /// 06 - ALIQ_PIS N (6) N Alíquota da contribuição (em percentual).
        /// </summary>
        decimal ALIQ_PIS { get; set; }

        /// <summary>
        /// 07 - VL_PIS N - - N Valor da Contribuição.
        /// </summary>
        decimal VL_PIS { get; set; }

        /// <summary>
        /// 08 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada.
        /// </summary>
        string COD_CTA { get; set; }
    }
}
