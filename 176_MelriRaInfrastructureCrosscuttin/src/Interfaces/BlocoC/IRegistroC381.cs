using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C381: detalhamento das receitas PIS/PASEP em nota fiscal de venda a consumidor (código 02)
    /// </summary>
    public interface IRegistroC381 : IRegistro
    {
        /// <summary>
        /// 02 - CST_PIS N 2 - N Código da Situação Tributária referente ao PIS, conforme a
        /// tabela indicada no item 4.3.3.
        /// </summary>
        int CST_PIS { get; set; }

        /// <summary>
        /// 03 - COD_ITEM C - 1-60 - N Código do item (campo 02 do Registro 0200)
        /// </summary>
        string COD_ITEM { get; set; }

        /// <summary>
        /// 04 - VL_ITEM N - - N Valor do item
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 05 - VL_BC_PIS N - - OC Valor da base de cálculo do PIS.
        /// </summary>
        decimal? VL_BC_PIS { get; set; }

        /// <summary>
        /// 06 - ALIQ_PIS N (6) OC/OP Alíquota do PIS (em percentual)
        /// </summary>
        decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// 07 - QUANT_BC_PIS N - - OC Quantidade - Base de cálculo PIS
        /// </summary>
        decimal? QUANT_BC_PIS { get; set; }

        /// <summary>
        /// 08 - ALIQ_PIS N (8) OC/OP Alíquota do PIS (em reais)
        /// </summary>
        decimal? ALIQ_PIS_QUANT { get; set; }

        /// <summary>
        /// 09 - VL_PIS N - - N Valor do PIS
        /// </summary>
        decimal VL_PIS { get; set; }

        /// <summary>
        /// 10 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }
    }
}
