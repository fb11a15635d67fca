using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// SAT electronic coupon (CF-e). Every amount is non-nullable and two-decimal, so each is
    /// written even when zero. NUM_CFE is a long with size 6. CHV_CFE holds 44 characters and
    /// NR_SAT 9.
    /// </summary>
    public interface IRegistroC800 : IRegistro
    {
        /// <summary>Código do modelo do documento fiscal, conforme a Tabela 4.1.1</summary>
        [Field(1, 2)]
        string COD_MOD { get; set; }

        /// <summary>Código da situação do documento fiscal, conforme a Tabela indicada no item 4.1.2</summary>
        [Field(2, 2)]
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>Número do Cupom Fiscal Eletrônico Emitido pelo Contribuinte</summary>
        [Field(3, 6)]
        long NUM_CFE { get; set; }

        /// <summary>Data da emissão do documento fiscal</summary>
        [Field(4)]
        DateTime DT_DOC { get; set; }

        /// <summary>Valor total do documento fiscal</summary>
        [Field(5, Decimals:2)]
        decimal VL_CFE { get; set; }

        /// <summary>Valor do PIS do documento</summary>
        [Field(6, Decimals:2)]
        decimal VL_PIS { get; set; }

        /// <summary>Valor da COFINS do documento</summary>
        [Field(7, Decimals:2)]
        decimal VL_COFINS { get; set; }

        /// <summary>CPF ou CNPJ do destinatário</summary>
        [Field(8, 13)]
        string CNPJ_CPF { get; set; }

        /// <summary>Número de série do equipamento SAT</summary>
        [Field(9, 9)]
        string NR_SAT { get; set; }

        /// <summary>Chave do Cupom Fiscal</summary>
        [Field(10, 44)]
        string CHV_CFE { get; set; }

        /// <summary>Valor do desconto</summary>
        [Field(11, Decimals:2)]
        decimal VL_DESC { get; set; }

        /// <summary>Valor de mercadorias e serviços</summary>
        [Field(12, Decimals:2)]
        decimal VL_MERC { get; set; }

        /// <summary>Valor de outras despesas acessórias</summary>
        [Field(13, Decimals:2)]
        decimal VL_OUT_DA { get; set; }

        /// <summary>Valor do ICMS do documento</summary>
        [Field(14, Decimals:2)]
        decimal VL_ICMS { get; set; }

        /// <summary>Valor PIS retido por substituição tributária</summary>
        [Field(15, Decimals:2)]
        decimal VL_PIS_ST { get; set; }

        /// <summary>Valor do COFINS do documento retido por, substituição tributária</summary>
        [Field(16, Decimals:2)]
        decimal VL_COFINS_ST { get; set; }

        /// <summary>
        /// Analytical totals of this coupon.
        /// </summary>
        List<IRegistroC850> RegistroC850 { get; set; }
        /// <summary>
        /// Returns a new C850 for the caller to add.
        /// </summary>
        IRegistroC850 CriarRegistroC850();
        /// <summary>
        /// Appends a total to RegistroC850.
        /// </summary>
        void AdicionarRegistroC850(IRegistroC850 registroC850);
    }
}
