using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C396: itens do documento (código 06)
    /// </summary>
    public interface IRegistroC396 : IRegistro
    {
        /// <summary>
        /// 02 - COD_ITEM C - 1-60 - N Código do item(campo 02 do Registro 0200).
        /// </summary>
        string COD_ITEM { get; set; }

        /// <summary>
        /// 03 - VL_ITEM N - - N Valor total do item.
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 04 - VL_DESC N - 1-6 OC Valor do desconto comercial
        /// </summary>
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// 05 - NAT_BC_CRED C – 2 N Código da Base de Cálculo do Crédito, conforme a Tabela
        /// 4.3.7
        /// </summary>
        CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        /// <summary>
        /// 06 - CST_PIS N 2 - N Código da Situação Tributária referente ao PIS, conforme a
        /// tabela indicada no item 4.3.3
        /// </summary>
        int CST_PIS { get; set; }

        /// <summary>
        /// 07 - VL_BC_PIS N - - OC Valor da base de cálculo do PIS.
        /// </summary>
        decimal? VL_BC_PIS { get; set; }
        
        /// <summary>
        /// 08 - ALIQ_PIS N (6) OC/OP Alíquota do PIS (em percentual)
        /// </summary>
        decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// 09 - VL_PIS N - - OC Valor do PIS
        /// </summary>
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// 10 - CST_COFINS N 2 - N Código da Situação Tributária referente ao COFINS,
        /// conforme a tabela indicada no item 4.3.4.
        /// </summary>
        int CST_COFINS { get; set; }

        /// <summary>
        /// 11 - VL_BC_COFINS N - - OC Valor da base de cálculo da COFINS.
        /// </summary>
        decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// 12 – ALIQ_COFINS N (6) OC/OP Alíquota do COFINS (em percentual)
        /// </summary>
        decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// 13 - VL_COFINS N - - OC Valor da COFINS.
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 14 - COD_CTA C – N Código da Conta Analítica Contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
    }
}
