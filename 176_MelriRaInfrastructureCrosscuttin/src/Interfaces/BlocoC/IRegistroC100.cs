using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C100: Nota Fiscal (códigos 01, 1B, 04 e 55) 
    /// </summary>
    public interface IRegistroC100 : IRegistro
    {
        /// <summary>
        /// 02 - IND_OPER C 1 - N Indicador do tipo de operação (tabela 4.3.1)
        /// </summary>
        TipoDeOperacao IND_OPER { get; set; }

        /// <summary>
        /// 03 - IND_EMIT C 1 - N Indicador do emitente do título.
        /// </summary>
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// 04 - COD_PART C – N Código do participante (campo 02 do Registro 0150): o emitente do título.
        /// </summary>
        string COD_PART { get; set; }

        /// <summary>
        /// 05 - COD_MOD C 2 - N Código do modelo do documento fiscal, conforme Tabela 4.1.1.
        /// </summary>
        string COD_MOD { get; set; }

        /// <summary>
        /// 06 - COD_SIT N 02 - N Código da situação do documento fiscal, conforme a Tabela 4.1.2.
        /// </summary>
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>
        /// 07 - SER C - 03 - OS Série do documento fiscal.
        /// </summary>
        string SER { get; set; }

        /// <summary>
        /// 08 - NUM_DOC N - - N Número do documento fiscal
        /// </summary>
        long NUM_DOC { get; set; }

        /// <summary>
        /// 09 - CHV_NFE C - 44 OS Chave da Nota Fiscal Eletrônica
        /// </summary>
        string CHV_NFE { get; set; }

        /// <summary>
        /// 10 - DT_DOC N 8 - N Data da emissão do documento fiscal.
        /// </summary>
        DateTime? DT_DOC { get; set; }

        /// <summary>
        /// 11 - DT_E_S N 8 - N Data da entrada ou da saída.
        /// </summary>
        DateTime? DT_E_S { get; set; }

        /// <summary>
        /// 12 - VL_DOC N - - N Valor total do documento fiscal.
        /// </summary>
        decimal? VL_DOC { get; set; }
        
        /// <summary>
        /// 13 - IND_PGTO C 1 - N Tipo do Pagamento (Tabela 4.2.5):
        /// </summary>
        IndicadorFormaPagamento? IND_PGTO { get; set; }

        /// <summary>
        /// 14 - VL_DESC N - - N Valor total do desconto.
        /// </summary>
        decimal? VL_DESC { get; set; }
        
        /// <summary>
        /// 15 - VL_ABAT_NT N - - OC Abatimento não tributado e não comercial Ex.: desconto ICMS nas remessas para ZFM.
        /// </summary>
        decimal? VL_ABAT_NT { get; set; }

        /// <summary>
        /// 16 - VL_MERC N - - N Valor total das mercadorias constantes no documento.
        /// </summary>
        decimal? VL_MERC { get; set; }

        /// <summary>
        /// 17 - IND_FRT C 1 - N Indicador do tipo do frete:
        /// </summary>
        ModalidadeFrete? IND_FRT { get; set; }

        /// <summary>
        /// 18 - VL_FRT N - - N Valor do frete indicado no documento fiscal.
        /// </summary>
        decimal? VL_FRT { get; set; }

        /// <summary>
        /// 19 - VL_SEG N - - N Valor do seguro indicado no documento fiscal
        /// </summary>
        decimal? VL_SEG { get; set; }

        /// <summary>
        /// 20 - VL_OUT_DA N - - N Valor de outras despesas acessórias
        /// </summary>
        decimal? VL_OUT_DA { get; set; }

        /// <summary>
        /// 21 - VL_BC_ICMS N - - OC Valor da base de cálculo do ICMS.
        /// </summary>
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// 22 - VL_ICMS N - - OC Valor do ICMS creditado/debitado.
        /// </summary>
        decimal? VL_ICMS { get; set; }

        /// <summary>
        /// 23 - VL_BC_ICMS_ST N - - OC Valor da base de cálculo do ICMS substituição tributária.
        /// </summary>
        decimal? VL_BC_ICMS_ST { get; set; }

        /// <summary>
        /// 24 - VL_ICMS_ST N - - OC Valor do ICMS retido por substituição tributária.
        /// </summary>
        decimal? VL_ICMS_ST { get; set; }

        /// <summary>
        /// 25 - VL_IPI N - - OC Valor total do IPI.
        /// </summary>
        decimal? VL_IPI { get; set; }

        /// <summary>
        /// 26 - VL_PIS N - - OC Valor do PIS.
        /// </summary>
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// 27 - VL_COFINS N - - OC Valor do COFINS.
        /// </summary>
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// 28 - VL_PIS_ST N - - OC Valor do PIS retido por substituição tributária.
        /// </summary>
        decimal? VL_PIS_ST { get; set; }

        /// <summary>
        /// 29 - VL_COFINS_ST N - OC Valor do COFINS retido por substituição tributária.
        /// </summary>
        decimal? VL_COFINS_ST { get; set; }

        /// <summary>
        /// Complementary information records of this invoice.
        /// </summary>
        List<IRegistroC110> RegistroC110 { get; set; }

        /// <summary>
        /// Returns a new complementary information record. Its signature does not say whether the
        /// record is also added to RegistroC110.
        /// </summary>
        IRegistroC110 CriarRegistroC110();

        /// <summary>
        /// Appends a complementary information record to RegistroC110.
        /// </summary>
        void AdicionarRegistroC110(IRegistroC110 registroC110);

        /// <summary>
        /// Import operation records, which apply to invoices with code 01.
        /// </summary>
        List<IRegistroC120> RegistroC120 { get; set; }

        /// <summary>
        /// Returns a new import operation record.
        /// </summary>
        IRegistroC120 CriarRegistroC120();

        /// <summary>
        /// Appends an import operation record to RegistroC120.
        /// </summary>
        void AdicionarRegistroC120(IRegistroC120 registroC120);

        /// <summary>
        /// Item records of this invoice. Each item carries NUM_ITEM, which is its sequence number
        /// within the invoice.
        /// </summary>
        List<IRegistroC170> RegistroC170 { get; set; }

        /// <summary>
        /// Returns a new item record. Its signature does not say whether the record is also added
        /// to RegistroC170.
        /// </summary>
        IRegistroC170 CriarRegistroC170();

        /// <summary>
        /// Appends an item record to RegistroC170. This interface does not say how NUM_ITEM is
        /// assigned.
        /// </summary>
        void AdicionarRegistroC170(IRegistroC170 registroC170);

        /// <summary>
        /// Records consolidated by CFOP. These are used for invoice codes 2D, 55, 59 and 60 instead
        /// of per-item detail.
        /// </summary>
        List<IRegistroC175> RegistroC175 { get; set; }

        /// <summary>
        /// Returns a new consolidated record.
        /// </summary>
        IRegistroC175 CriarRegistroC175();

        /// <summary>
        /// Appends a consolidated record to RegistroC175.
        /// </summary>
        void AdicionarRegistroC175(IRegistroC175 registroC175);
    }
}
