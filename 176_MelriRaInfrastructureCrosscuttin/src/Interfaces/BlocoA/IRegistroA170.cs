using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA
{
    /// <summary>
    /// Registro A170: Complemento do documento - Itens do documento
    /// </summary>
    public interface IRegistroA170 : IRegistro
    {
        /// <summary>
        /// 02 - NUM_ITEM N 03 - N Número sequencial do serviço dentro da nota fiscal.
        /// </summary>
        int NUM_ITEM { get; set; }

        /// <summary>
        /// 03 - COD_ITEM C - 1-60 - N Código do serviço, conforme a codificação adotada pela pessoa jurídica.
        /// </summary>
        string COD_ITEM { get; set; }

        /// <summary>
        /// 04 - DESCR_COMPL C - N Descrição complementar do serviço como adotada no documento fiscal.
        /// </summary>
        string DESCR_COMPL { get; set; }

        /// <summary>
        /// 05 - VL_ITEM N - - N Valor do serviço.
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 06 - VL_DESC N - - OC Valor do desconto atribuído ao serviço.
        /// </summary>
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// 07 - NAT_BC_CRED N 2 - OC Código da Base de Cálculo do Crédito (Tabela 4.3.7)
        /// </summary>
        CodigoBaseCalculoCredito? NAT_BC_CRED { get; set; }

        /// <summary>
        /// 08 - IND_ORIG_CRED N 1 - OC Indicador da origem do crédito (Tabela 4.3.6)
        /// </summary>
        OrigemDoCredito? IND_ORIG_CRED { get; set; }

        /// <summary>
        /// 09 - CST_PIS N 2 - N Código da Situação Tributária referente ao PIS (Tabela
        /// 4.3.3)
        /// </summary>
        int CST_PIS { get; set; }

        /// <summary>
        /// 10 - VL_BC_PIS N - - OC Valor da base de cálculo do PIS.
        /// </summary>
        decimal? VL_BC_PIS { get; set; }

        /// <summary>
        /// 11 - ALIQ_PIS N (4) (6) OC Alíquota do PIS (em percentual).
        /// </summary>
        decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// 12 - VL_PIS N - - OC Valor do PIS.
        /// </summary>
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// 13 - CST_COFINS N 2 - N Código da Situação Tributária referente ao COFINS
        /// (Tabela 4.3.4)
        /// </summary>
        int CST_COFINS { get; set; }

        /// <summary>
        /// 14 - VL_BC_COFINS N - - OC Valor da base de cálculo do COFINS.
        /// </summary>
        decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// 15 - ALIQ_COFINS N (4) (6) OC Alíquota do COFINS (em percentual).
        /// </summary>
        decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// 16 - VL_COFINS N - - OC Valor do COFINS.
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 17 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada.
        /// </summary>
        string COD_CTA { get; set; }

        /// <summary>
        /// 18 - COD_CCUS C – N Código do centro de custos.
        /// </summary>
        string COD_CCUS { get; set; }
    }
}
