using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Energy, gas and water bill record with 39 fields in export order. IND_OPER and IND_EMIT are
    /// enums. COD_SIT uses the document-situation enum. DT_E_S is a non-nullable DateTime even
    /// though the field is optional, so it always holds some date. Most tax amounts are nullable,
    /// while VL_DOC and VL_FORN are always written. TP_LIGACAO and COD_GRUPO_TENSAO are nullable
    /// enums, used mainly for electricity bills. CHV_DOCe and CHV_DOCe_REF hold 44-character keys.
    /// COD_MUN_DEST holds 7 characters. ENER_INJET, OUTRAS_DED and NUM_DOC_REF declare no decimals,
    /// so their formatting falls to the attribute's defaults. MES_DOC_REF is a DateTime even though
    /// it carries only a month and year.
    /// </summary>
    public interface IRegistroC500 : IRegistro
    {
        /// <summary>Indicador do tipo de operação: 0- Entrada/aquisição</summary>
        [Field(1)]
        TipoDeOperacao IND_OPER { get; set; }

        /// <summary>Indicador do emitente do documento fiscal: 0-Emissão própria; 1-Terceiros</summary>
        [Field(2)]
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>Código do participante (campo 02 do Registro 0150): do fornecedor/prestador para operações de entrada; do cliente
        /// para operações de saídas</summary>
        [Field(3, 60)]
        string COD_PART { get; set; }

        /// <summary>Código do modelo do documento fiscal, conforme a Tabela 4.1.1</summary>
        [Field(4, 2)]
        string COD_MOD { get; set; }

        /// <summary>Código da situação do documento fiscal, conforme a Tabela 4.1.2</summary>
        [Field(5)]
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>Série do documento fiscal</summary>
        [Field(6, 3)]
        string SER { get; set; }

        /// <summary>Subsérie do documento fiscal</summary>
        [Field(7, 3)]
        string SUB { get; set; }

        /// <summary>Código da Classe de Consumo de Energia Elétrica ou gás, conforme a Tabela 4.4.6. Campo de preenchimento obrigatório
        /// para a Escrituração da Nota Fiscal/Conta de Energia Elétrica – Código 06 e Nota Fiscal/Conta de Fornecimento de
        /// Gás Canalizado – Código 28</summary>
        [Field(8)]
        int COD_CONS { get; set; }

        /// <summary>Número do documento fiscal – como estiver preenchido no documento, inclusive os zeros a esquerda se houver</summary>
        [Field(9)]
        long NUM_DOC { get; set; }

        /// <summary>Data da emissão do documento fiscal</summary>
        [Field(10)]
        DateTime DT_DOC { get; set; }

        /// <summary>Data da entrada/saída: Campo de preenchimento opcional</summary>
        [Field(11)]
        DateTime DT_E_S { get; set; }

        /// <summary>Valor total do documento fiscal</summary>
        [Field(12, Decimals:2)]
        decimal VL_DOC { get; set; }

        /// <summary>Valor total do desconto</summary>
        [Field(13, Decimals:2)]
        decimal? VL_DESC { get; set; }

        /// <summary>Valor fornecido/consumido</summary>
        [Field(14, Decimals:2)]
        decimal VL_FORN { get; set; }

        /// <summary>Valor dos serviços não-tributados pelo ICMS</summary>
        [Field(15, Decimals:2)]
        decimal? VL_SERV_NT { get; set; }

        /// <summary>Valor de outras despesas acessórias. Incluem-se neste campo os encargos cobrados ao consumidor a títulos que não
        /// sejam do serviço prestado, por exemplo, por acréscimo de mora: imposto sobre serviços e ICMS cobrado por
        /// companhia de energia elétrica ou prestador de serviços de comunicação na condição de substituto tributário relativo a
        /// operações antecedentes ou concomitantes</summary>
        [Field(16, Decimals:2)]
        decimal? VL_TERC { get; set; }

        /// <summary>Valor de outras despesas acessórias. Incluem-se neste campo os encargos cobrados ao consumidor a títulos que não
        /// sejam do serviço prestado, por exemplo, por acréscimo de mora: Diferencial de alíquota do ICMS</summary>
        [Field(17, Decimals:2)]
        decimal? VL_DA { get; set; }

        /// <summary>Valor da base de cálculo do ICMS</summary>
        [Field(18, Decimals:2)]
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>Valor do ICMS</summary>
        [Field(19, Decimals:2)]
        decimal? VL_ICMS { get; set; }

        /// <summary>Valor da base de cálculo do ICMS ST</summary>
        [Field(20, Decimals:2)]
        decimal? VL_BC_ICMS_ST { get; set; }

        /// <summary>Valor do ICMS ST</summary>
        [Field(21, Decimals:2)]
        decimal? VL_ICMS_ST { get; set; }

        /// <summary>Código de informação complementar do documento fiscal (campo 02 do Registro 0450)</summary>
        [Field(22, 6)]
        string COD_INF { get; set; }

        /// <summary>Valor do PIS</summary>
        [Field(23, Decimals:2)]
        decimal? VL_PIS { get; set; }

        /// <summary>Valor do COFINS</summary>
        [Field(24, Decimals:2)]
        decimal? VL_COFINS { get; set; }

        /// <summary>Tipo de Ligação – campo de preenchimento obrigatório para a Escrituração da Nota Fiscal/Conta de
        /// Energia Elétrica</summary>
        [Field(25)]
        TipoDeLigacaoEnergiaEletrica? TP_LIGACAO { get; set; }

        /// <summary>Grupo de Tensão conforme Tabela – campo é de preenchimento obrigatório para a Nota Fiscal/Conta de Energia
        /// Elétrica – código 06</summary>
        [Field(26)]
        GrupoDeTensaoEnergiaEletrica? COD_GRUPO_TENSAO { get; set; }

        /// <summary>Chave da NF-e (Campo 01 do Registro &lt; chv_nfe)</summary>
        [Field(27, 44)]
        string CHV_DOCe { get; set; }

        /// <summary>Finalidade de emissão da NF-e(Campo 12 do Registro &lt; B002)</summary>
        [Field(28)]
        string FIN_DOCe { get; set; }

        /// <summary>Chave da NF-e referenciada</summary>
        [Field(29, 44)]
        string CHV_DOCe_REF { get; set; }

        /// <summary>Indicador do destino da operação</summary>
        [Field(30)]
        string IND_DEST { get; set; }

        /// <summary>Código do município da ocorrência do fato gerador, conforme a tabela publicada
        /// pelo IBGE</summary>
        [Field(31, 7)]
        string COD_MUN_DEST { get; set; }

        /// <summary>Código da conta analítica contábil debitada/creditada</summary>
        [Field(32)]
        string COD_CTA { get; set; }

        /// <summary>Código do modelo do documento fiscal, conforme a Tabela 4.1.1</summary>
        [Field(33)]
        string COD_MOD_DOC_REF { get; set; }

        /// <summary>Campo ch_docto_ref correspondente à “Chave do documento eletrônico”</summary>
        [Field(34)]
        string HASH_DOC_REF { get; set; }

        /// <summary>Série do documento</summary>
        [Field(35, 3)]
        string SER_DOC_REF { get; set; }

        /// <summary>Número do documento</summary>
        [Field(36)]
        decimal NUM_DOC_REF { get; set; }

        /// <summary>Mês e ano da emissão do documento cancelado</summary>
        [Field(37)]
        DateTime MES_DOC_REF { get; set; }

        /// <summary>Energia injetada</summary>
        [Field(38)]
        decimal ENER_INJET { get; set; }

        /// <summary>Valor de outras despesas acessórias: campo “Outras deduções” relativo ao campo de valores acessórios das prestações de
        /// serviços(campo 137), conforme leiaute da DA-e – Documento Auxiliar do Conhecimento de Transporte Eletrônico</summary>
        [Field(39)]
        decimal OUTRAS_DED { get; set; }

        /// <summary>
        /// Analytical totals of this bill.
        /// </summary>
        List<IRegistroC590> RegistroC590 { get; set; }
        /// <summary>
        /// Returns a new C590 for the caller to add.
        /// </summary>
        IRegistroC590 CriarRegistroC590();
        /// <summary>
        /// Appends a total to RegistroC590.
        /// </summary>
        void AdicionarRegistroC590(IRegistroC590 registroC590);
    }
}
