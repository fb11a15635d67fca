using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C170: Nota fiscal, modelo 1 ou 1-A (código 01), nota fiscal modelo 4 (código 04), nota fiscal de venda a consumidor (código 55) e conhecimento de transporte de cargas avulso (código 39)
    /// </summary>
    public interface IRegistroC170 : IRegistro
    {
        /// <summary>
        /// 02 - NUM_ITEM N 03 - N Número seqüencial do item dentro da nota fiscal.
        /// </summary>
        int NUM_ITEM { get; set; }

        /// <summary>
        /// 03 - COD_ITEM C - 1-60 - N Código do item(campo 02 do Registro 0200)
        /// </summary>
        string COD_ITEM { get; set; }

        /// <summary>
        /// 04 - DESCR_COMPL C - N Descrição complementar do item como adotada no documento fiscal.
        /// </summary>
        string DESCR_COMPL { get; set; }

        /// <summary>
        /// 05 - QTD N - - OC Quantidade do item. 
        /// </summary>
        decimal? QTD { get; set; }

        /// <summary>
        /// 06 - UNID C - 1-6 OC Unidade do item (Campo 02 do Registro 0190) - informar a unidade de medida correspondente à quantidade informada
        /// </summary>
        string UNID { get; set; }

        /// <summary>
        /// 07 - VL_ITEM N - - N Valor total do item (mercadorias ou serviços)
        /// </summary>
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// 08 - VL_DESC N - - OC Valor do desconto comercial
        /// </summary>
        decimal? VL_DESC { get; set; }
        
        /// <summary>
        /// 09 - IND_MOV C 1 - N Movimentação física do ITEM/PRODUTO:
        /// </summary>
        MovimentoEstoque IND_MOV { get; set; }

        /// <summary>
        /// 10 - CST_ICMS N 3 - N Código da Situação Tributária, conforme a Tabela indicada
        /// no item 4.3.1
        /// </summary>
        int CST_ICMS { get; set; }

        /// <summary>
        /// 11 - CFOP N 4 - N Código Fiscal de Operação e Prestação
        /// </summary>
        int CFOP { get; set; }

        /// <summary>
        /// 12 - COD_NAT C - - OC Código da natureza da operação (campo 02 do Registro
        /// 0400).
        /// </summary>
        string COD_NAT { get; set; }

        /// <summary>
        /// 13 - VL_BC_ICMS N - - OC Valor da base de calculo do ICMS.
        /// </summary>
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// 14 - ALIQ_ICMS N (6) OC/OP Alíquota do ICMS
        /// </summary>
        decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// 15 - VL_ICMS N - - OC Valor do ICMS creditado/debitado
        /// </summary>
        decimal? VL_ICMS { get; set; }

        /// <summary>
        /// 16 - VL_BC_ICMS_ST N - - OC Valor da base de cálculo referente à substituição
        /// tributária
        /// </summary>
        decimal? VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// 17 - ALIQ_ST N (6) OC/OP Alíquota do ICMS da substituição tributária (em percentual).
        /// </summary>
        decimal? ALIQ_ST { get; set; }

        /// <summary>
        /// 18 - VL_ICMS_ST N - - OC Valor do ICMS referente à substituição tributária.
        /// </summary>
        decimal? VL_ICMS_ST { get; set; }

        /// <summary>
        /// 19 - IND_APUR C 1 - OC Indicador de período de apuração do IPI
        /// </summary>
        PeriodoDeApuracaoDoIpi? IND_APUR { get; set; }

        /// <summary>
        /// 20 - CST_IPI C 2 OC Código da Situação Tributária, conforme a Tabela indicada no item 4.3.2.
        /// </summary>
        int? CST_IPI { get; set; }

        /// <summary>
        /// 21 – COD_ENQ C  3 OC Código de enquadramento legal do IPI
        /// </summary>
        string COD_ENQ { get; set; }

        /// <summary>
        /// 22 - VL_BC_IPI N - - OC Valor da base de cálculo do IPI
        /// </summary>
        decimal? VL_BC_IPI { get; set; }

        /// <summary>
        /// 23 - ALIQ_IPI N (6) OC/OP Alíquota do IPI (em percentual)
        /// </summary>
        decimal? ALIQ_IPI { get; set; }

        /// <summary>
        /// 24 - VL_IPI N - - OC Valor do IPI creditado/debitado
        /// </summary>
        decimal? VL_IPI { get; set; }

        /// <summary>
        /// 25 - CST_PIS C 2 - N Código da Situação Tributária referente ao PIS, conforme a Tabela indicada no item 4.3.3
        /// </summary>
        int CST_PIS { get; set; }

        /// <summary>
        /// 26 - VL_BC_PIS N - - OC Valor da base de cálculo do PIS.
        /// </summary>
        decimal? VL_BC_PIS { get; set; }

        /// <summary>
        /// 27 - ALIQ_PIS N (6) OC/OP Alíquota do PIS (em percentual)
        /// </summary>
        decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// 28 - QUANT_BC_PIS N - - OC Quantidade – Base de cálculo PIS
        /// </summary>
        decimal? QUANT_BC_PIS { get; set; }

        /// <summary>
        /// 29 - ALIQ_PIS N (8) OC/OP Alíquota do PIS (em reais)
        /// </summary>
        decimal? ALIQ_PIS_QUANT { get; set; }

        /// <summary>
        /// 30 - VL_PIS N - - OC Valor do PIS.
        /// </summary>
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// 31 - CST_COFINS C 2 - N Código da Situação Tributária referente ao COFINS, conforme a Tabela indicada no item 4.3.4.
        /// </summary>
        int CST_COFINS { get; set; }

        /// <summary>
        /// 32 - VL_BC_COFINS N - - OC Valor da base de cálculo da COFINS.
        /// </summary>
        decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// 33 - ALIQ_COFINS N (6) OC/OP Alíquota do COFINS (em percentual).
        /// </summary>
        decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// 34 - QUANT_BC_COFINS N - - OC Quantidade – Base de cálculo COFINS
        /// </summary>
        decimal? QUANT_BC_COFINS { get; set; }

        /// <summary>
        /// 35 - ALIQ_COFINS N (8) OC/OP Alíquota da COFINS (em reais)
        /// </summary>
        decimal? ALIQ_COFINS_QUANT { get; set; }

        /// <summary>
        /// 36 - VL_COFINS N - - OC Valor da COFINS
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 37 - COD_CTA C - N Código da Conta Analítica Contábil debitada/creditada
        /// </summary>
        string COD_CTA { get; set; }        
    }
}
