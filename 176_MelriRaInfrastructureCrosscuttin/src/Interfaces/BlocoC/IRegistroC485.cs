using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C485: detalhamento das receitas COFINS em equipamento ECF (código 2D e 60).
    /// </summary>
    public interface IRegistroC485 : IRegistro
    {
        /// <summary>
        /// 02 - CST_COFINS N 2 - N Código da Situação Tributária referente ao COFINS, conforme a tabela indicada no item 4.3.4.
        /// </summary>
        int CST_COFINS { get; set; }

        /// <summary>
        /// 03 - VL_ITEM N - - N Valor acumulado do item.
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 04 - VL_BC_COFINS N - - OC Valor da base de cálculo da COFINS.
        /// </summary>
        decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// 05 - ALIQ_COFINS N (6) OC/OP Alíquota do COFINS (em percentual)
        /// </summary>
        decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// 06 - QUANT_BC_COFINS N - - OC Quantidade - Base de cálculo COFINS
        /// </summary>
        decimal? QUANT_BC_COFINS { get; set; }

        /// <summary>
        /// 07 - ALIQ_COFINS N (8) OC/OP Alíquota do COFINS (em reais)
        /// </summary>
        decimal? ALIQ_COFINS_QUANT { get; set; }

        /// <summary>
        /// 08 - VL_COFINS N - - OC Valor do COFINS
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 09 - COD_ITEM C - 1-60 OC Código do item(campo 02 do Registro 0200) – informar o código de produto ou de serviço, campo 02, do Registro 0200.
        /// </summary>
        string COD_ITEM { get; set; }

        /// <summary>
        /// 10 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada.
        /// </summary>
        string COD_CTA { get; set; }
    }
}
