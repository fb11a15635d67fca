using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Item line of a goods document with 37 fields in export order. Several codes that look
    /// numeric are kept as strings with the Numeric data type, such as CST_ICMS and COD_ENQ, so
    /// leading zeros in a code like "000" stay in the file. CFOP is an int with size 4. The ICMS
    /// amounts are non-nullable and always written. The IPI, PIS and COFINS amounts are nullable
    /// and may be left empty. ALIQ_PIS and ALIQ_COFINS carry four decimals, so a rate of 1.65% is
    /// written as 1.6500. The quantity-based bases use three decimals and the quantity-based rates
    /// four. QTD carries five decimals.
    /// </summary>
    public interface IRegistroC170 : IRegistro
    {
        /// <summary>
        /// Número sequencial do item na ordem original do documento fiscal
        /// </summary>
        [Field(1)]
        int NUM_ITEM { get; set; }

        /// <summary>
        /// Código do item (campo 02 do Registro 0200)
        /// </summary>
        [Field(2, 60)]
        string COD_ITEM { get; set; }

        /// <summary>
        /// Descrição complementar do item como adotada no documento fiscal
        /// </summary>
        [Field(3)]
        string DESCR_COMPL { get; set; }

        /// <summary>
        /// Quantidade do item
        /// </summary>
        [Field(4, Decimals:5)]
        decimal QTD { get; set; }

        /// <summary>
        /// Unidade do item (Campo 02 do registro 0190)
        /// </summary>
        [Field(5, 6)]
        string UNID { get; set; }

        /// <summary>
        /// Valor total do item (mercadorias ou serviços)
        /// </summary>
        [Field(6, Decimals:2)]
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// Valor do desconto/abatimento relativo ao item
        /// </summary>
        [Field(7, Decimals:2)]
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// Movimentação física do ITEM/PRODUTO
        /// </summary>
        [Field(8)]
        MovimentoEstoque IND_MOV { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao ICMS
        /// </summary>
        [Field(9, 3, DataType.Numeric)]
        string CST_ICMS { get; set; }

        /// <summary>
        /// Código Fiscal de Operações e Prestações, 
        /// relativo à prestação realizada, conforme Tabela indicada no item 3.3.4
        /// </summary>
        [Field(10, 4)]
        int CFOP { get; set; }

        /// <summary>
        /// Código da natureza da operação (campo 02 do Registro 0400)
        /// </summary>
        [Field(11)]
        string COD_NAT { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        [Field(12, Decimals:2)]
        decimal VL_BC_ICMS { get; set; }

        /// <summary>
        /// Alíquota do ICMS
        /// </summary>
        [Field(13, Decimals:2)]
        decimal ALIQ_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS creditado/debitado
        /// </summary>
        [Field(14, Decimals:2)]
        decimal VL_ICMS { get; set; }

        /// <summary>
        /// Valor da base de cálculo referente à substituição tributária
        /// </summary>
        [Field(15, Decimals:2)]
        decimal VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// Alíquota do ICMS da substituição tributária na unidade da federação de destino
        /// </summary>
        [Field(16, Decimals:2)]
        decimal ALIQ_ST { get; set; }

        /// <summary>
        /// Valor do ICMS referente à substituição tributária
        /// </summary>
        [Field(17, Decimals:2)]
        decimal VL_ICMS_ST { get; set; }

        /// <summary>
        /// Indicador de período de apuração do IPI
        /// </summary>
        [Field(18)]
        PeriodoDeApuracaoDoIpi? IND_APUR { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao IPI
        /// </summary>
        [Field(19,3, DataType.Numeric)]
        int? CST_IPI { get; set; }

        /// <summary>
        /// Código do enquadramento legal do IPI
        /// </summary>
        [Field(20, 3, DataType.Numeric)]
        string COD_ENQ { get; set; }

        /// <summary>
        /// Valor da base de cálculo do IPI 
        /// </summary>
        [Field(21, Decimals:2)]
        decimal? VL_BC_IPI { get; set; }

        /// <summary>
        /// Valor da alíquota do IPI
        /// </summary>
        [Field(22, Decimals:2)]
        decimal? ALIQ_IPI { get; set; }

        /// <summary>
        /// Valor do IPI creditado/debitado
        /// </summary>
        [Field(23, Decimals:2)]
        decimal? VL_IPI { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao PIS
        /// </summary>
        [Field(24, 2, DataType.Numeric)]
        int CST_PIS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do PIS
        /// </summary>
        [Field(25, Decimals:2)]
        decimal? VL_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em percentual)
        /// </summary>
        [Field(26, Decimals:4)]
        decimal? ALIQ_PIS { get; set; }

        /// <summary>
        /// Quantidade - Base de cálculo do PIS
        /// </summary>
        [Field(27, Decimals:3)]
        decimal? QUANT_BC_PIS { get; set; }

        /// <summary>
        /// Alíquota do PIS (em reais)
        /// </summary>
        [Field(28, Decimals:4)]
        decimal? ALIQ_PIS_QUANT { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        [Field(29, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// Código da Situação Tributária referente ao COFINS
        /// </summary>
        [Field(30, 2, DataType.Numeric)]
        int CST_COFINS { get; set; }

        /// <summary>
        /// Valor da base de cálculo do COFINS
        /// </summary>
        [Field(31, Decimals:2)]
        decimal? VL_BC_COFINS { get; set; }

        /// <summary>
        /// Alíquota do COFINS (em percentual)
        /// </summary>
        [Field(32, Decimals:4)]
        decimal? ALIQ_COFINS { get; set; }

        /// <summary>
        /// Quantidade - Base de cálculo do COFINS
        /// </summary>
        [Field(33, Decimals:3)]
        decimal? QUANT_BC_COFINS { get; set; }

        /// <summary>
        /// Alíquota do COFINS (em reais)
        /// </summary>
        [Field(34, Decimals:4)]
        decimal? ALIQ_COFINS_QUANT { get; set; }

        /// <summary>
        /// Valor do COFINS
        /// </summary>
        [Field(35, Decimals:2)]
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada 
        /// </summary>
        [Field(36)]
        string COD_CTA { get; set; }

        /// <summary>
        /// Valor do abatimento não tributado e não comercial 
        /// ex.: desconto na venda de veículos
        /// </summary>
        [Field(37, Decimals:2)]
        decimal? VL_ABAT_NT { get; set; }


        /// <summary>
        /// Fuel-tank children of the item. Each one is created with CriarRegistroC171 and then
        /// added with AdicionarRegistroC171.
        /// </summary>
        List<IRegistroC171> RegistroC171 { get; set; }
        /// <summary>
        /// Returns a new C171 without attaching it to the item.
        /// </summary>
        IRegistroC171 CriarRegistroC171();
        /// <summary>
        /// Attaches a tank record to RegistroC171.
        /// </summary>
        void AdicionarRegistroC171(IRegistroC171 registroC171);
        /// <summary>
        /// ISSQN detail of the item. This is a single record, not a list, so each item holds at
        /// most one.
        /// </summary>
        IRegistroC172 RegistroC172 { get; set; }
        /// <summary>
        /// Returns void, so the new C172 is reached only through the RegistroC172 property once the
        /// call has run.
        /// </summary>
        void CriarRegistroC172();

        /// <summary>
        /// Children recording the last entry for tax-substitution reimbursement, kept as a list
        /// because an item may have several.
        /// </summary>
        List<IRegistroC176> RegistroC176 { get; set; }
        /// <summary>
        /// Returns a new C176 without adding it to RegistroC176.
        /// </summary>
        IRegistroC176 CriarRegistroC176();
        /// <summary>
        /// Appends a C176 to the item's list.
        /// </summary>
        void AdicionarRegistroC176(IRegistroC176 registroC176);
        /// <summary>
        /// Single complementary cigarette code for the item.
        /// </summary>
        IRegistroC177 RegistroC177 { get; set; }
        /// <summary>
        /// Creates the C177 and stores it in RegistroC177, since the method returns nothing.
        /// </summary>
        void CriarRegistroC177();
        /// <summary>
        /// Single IPI classification record for the item.
        /// </summary>
        IRegistroC178 RegistroC178 { get; set; }
        /// <summary>
        /// Creates the C178 and exposes it through RegistroC178.
        /// </summary>
        void CriarRegistroC178();
    }
}
