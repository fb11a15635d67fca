using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C870: itens do documento (OBS: É preciso informar o código do item no campo cabível de todos os registros filhos e netos. No registro 0200 encontram -se todos os códigos correspondentes.)
    /// </summary>
    public interface IRegistroC870 : IRegistro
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
        /// Valor do item (produto ou serviço).
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// Valor total de desconto do item.
        /// </summary>
        decimal VL_DESC { get; set; }
        
        /// <summary>
        /// Código da Situação Tributária referente ao PIS, conforme a tabela 4.3.3.
        /// </summary>
        string CST_PIS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do PIS.
        /// </summary>
        decimal VL_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual).
        /// </summary>
        decimal ALIQ_PIS { get; set; }

        /// <summary>
        /// Valor do PIS.
        /// </summary>
        decimal VL_PIS { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao COFINS, conforme a tabela 4.3.4.
        /// </summary>
        string CST_COFINS { get; set; }

        /// <summary>
        /// Valor da base de cálculo da COFINS.
        /// </summary>
        decimal VL_BC_COFINS { get; set; }

        /// <summary>
        ///  Alíquota da COFINS (em percentual).
        /// </summary>
        decimal ALIQ_COFINS { get; set; }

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
