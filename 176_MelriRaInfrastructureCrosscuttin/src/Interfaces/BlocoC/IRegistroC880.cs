using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C880: detalhamento das receitas PIS e COFINS em SAT-CF-e (código 59)
    /// </summary>
    public interface IRegistroC880 : IRegistro
    {
        /// <summary>
        /// Código do item (campo 02 do Registro 0200).
        /// </summary>
        string COD_ITEM { get; set; }

        /// <summary>
        /// Código Fiscal de Operação e Prestação (CFOP).
        /// </summary>
        int CFOP { get; set; }

        /// <summary>
        /// Valor total do item (são obtidos pela apuração dos documentos cupom fiscal emitidos).
        /// </summary>
        decimal VL_ITEM { get; set; }
        
        /// <summary>
        /// Código da Situação Tributária referente ao PIS, conforme a tabela 4.3.3.
        /// </summary>
        string CST_PIS { get; set; }

        /// <summary>
        /// Quantidade Vendida (deverá ser preenchido com o CFOP igual a 5.405, diferente desse
        /// CFOP, deverá ser preenchido com zero “0”).
        /// </summary>
        decimal QUANT_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em reais).
        /// </summary>
        decimal ALIQ_PIS_QUANT { get; set; }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        decimal VL_PIS { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao COFINS, conforme a tabela 4.3.4.
        /// </summary>
        string CST_COFINS { get; set; }

        /// <summary>
        /// Quantidade Vendida (deverá ser preenchido com o CFOP igual a 5.405, caso contrário
        /// deverá ser preenchido com zero “0”).
        /// </summary>
        decimal QUANT_BC_COFINS { get; set; }

        /// <summary>
        /// Alíquota da COFINS (em reais).
        /// </summary>
        decimal ALIQ_COFINS_QUANT { get; set; }

        /// <summary>
        /// Valor da COFINS.
        /// </summary>
        decimal VL_COFINS { get; set; }

        /// <summary>
        /// Código da Conta Analítica Contábil debitada/creditada.
        /// </summary>
        string COD_CTA { get; set; }
    }
}
