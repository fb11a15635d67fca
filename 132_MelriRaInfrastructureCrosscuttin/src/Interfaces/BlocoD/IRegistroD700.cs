using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// Nota fiscal de serviço de comunicação (modelo 22)
    /// </summary>
    public interface IRegistroD700 : IRegistro
    {
        /// <summary>
        /// Indicador do tipo de operação.
        /// </summary>
        [Ordem(2)]
        TipoDeOperacao IND_OPER { get; set; }

        /// <summary>
        /// Indicador do emitente do DF.
        /// </summary>
        [Ordem(3)]
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Código do participante (COD_PART da tabela 0150): - do adquirente, no caso de entrada; - do prestador, no caso de saída
        /// </summary>
        [Ordem(4)]
        string COD_PART { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.01.
        /// </summary>
        [Ordem(5)]
        string COD_MOD { get; set; }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.2.
        /// </summary>
        [Ordem(6)]
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        [Ordem(7)]
        string SER { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        [Ordem(8)]
        long NUM_DOC { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        [Ordem(9)]
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// Data da entrada ou da saída
        /// </summary>
        [Ordem(10)]
        DateTime DT_E_S { get; set; }

        /// <summary>
        /// Valor total do documento fiscal.
        /// </summary>
        [Ordem(11)]
        decimal VL_DOC { get; set; }

        /// <summary>
        /// Valor do desconto.
        /// </summary>
        [Ordem(12)]
        decimal? VL_DESC { get; set; }

        /// <summary>
        /// Valor total da prestação de serviço (soma do campo VL_SERV do registro D730)
        /// </summary>
        [Ordem(13)]
        decimal VL_SERV { get; set; }

        /// <summary>
        /// Valor total da prestação de serviço não-tributado pelo ICMS (soma do campo VL_SERV do registro D730 com CST_ICMS = “40”, “41”, “50”, “51”)
        /// </summary>
        [Ordem(14)]
        decimal? VL_SERV_NT { get; set; }

        /// <summary>
        /// Valor cobrado em nome de terceiros.
        /// </summary>
        [Ordem(15)]
        decimal? VL_TERC { get; set; }

        /// <summary>
        /// Valor de despesas acessórias indicadas no documento fiscal.
        /// </summary>
        [Ordem(16)]
        decimal? VL_DA { get; set; }

        /// <summary>
        /// Valor do ICMS incluído no valor total da prestação de serviço (soma do campo VL_BC_ICMS do registro D730)
        /// </summary>
        [Ordem(17)]
        decimal? VL_BC_ICMS { get; set; }

        /// <summary>
        /// Valor do ICMS incluído no valor total da prestação de serviço (soma do campo VL_ICMS do registro D730)
        /// </summary>
        [Ordem(18)]
        decimal? VL_ICMS { get; set; }

        /// <summary>
        /// Código da informação complementar (tabela 4.5.1) value do campo 02 do registro 0460;
        /// </summary>
        [Ordem(19)]
        string COD_INF { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        [Ordem(20)]
        decimal? VL_PIS { get; set; }

        /// <summary>
        /// Valor do COFINS
        /// </summary>
        [Ordem(21)]
        decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Chave do Documento de Conhecimento de Transporte de TV por assinatura: Para o Emitente: campo Id do grupo de informações "protCTe" do arquivo de Retorno da Autorização de Uso do Conhecimento de Transporte Eletrônico de Comunicação (CT-e-C) somente com conteúdo numérico da Informação.
        /// </summary>
        [Ordem(22)]
        string CHV_DOCe { get; set; }

        /// <summary>
        /// Finalidade do DocCTe? Preenchimento: S (Serviço de Teleatendimento) ? N (Normal) -
        /// </summary>
        [Ordem(23)]
        string FIN_DOCe { get; set; }

        /// <summary>
        /// Tipo de Faturamento? Informar: 0; 1; ou 2. Preenchimento: 2 ?Faturamento Misto; 1 ?Faturamento Isolado; 0 ? Normal
        /// </summary>
        [Ordem(24)]
        string TIP_FAT { get; set; }

        /// <summary>
        /// Chave do Documento Conhecimento de Transporte Eletrônico de Regularização: Informar a chave do Conhecimento de Transporte Eletrônico de Regularização (CT-e-Reg)
        /// Preenchimento: Esse campo deverá ser preenchido em operações de Regularização do Serviço de TV por Assinatura que correspondam a NFST - Nota Fiscal de Serviço de Terceiros para transporte
        /// </summary>
        [Ordem(25)]
        string CHV_DOCe_REF { get; set; }

        /// <summary>
        /// Código do município no destino da mercadoria 
        /// </summary>
        [Ordem(26)]
        string COD_MUN_DEST { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal a que se refere o débito conforme Tabela 4.01 - Informar o Código modelo do Documento fiscal de que trata o débito
        /// Preenchimento: Caso o débito seja em relação a um mês anterior preencher este campo
        /// </summary>
        [Ordem(27)]
        string COD_MOD_DOC_REF { get; set; }

        /// <summary>
        /// Hash do Documento a que se refere o débito- Preencher o Hash do Documento de referencia conforme SCOTCONSULTA
        /// Preenchimento: Caso o débito seja em relação a um mês anterior preencher este campo
        /// </summary>
        [Ordem(28)]
        string HASH_DOC_REF { get; set; }

        /// <summary>
        /// Série do documento fiscal a que se refere o débito
        /// </summary>
        [Ordem(29)]
        string SER_DOC_REF { get; set; }

        /// <summary>
        /// Número do documento fiscal a que se refere o débito.
        /// </summary>
        [Ordem(30)]
        decimal NUM_DOC_REF { get; set; }

        /// <summary>
        /// Registro do mês do documento a que se refere o débito.
        /// Preenchimento: O formato a ser utilizando é MMM/AAAA
        /// </summary>
        [Ordem(31)]
        DateTime MES_DOC_REF { get; set; }

        /// <summary>
        /// Dedução Serviço Medido - Ato COTEPE nº 18 / 2017
        /// </summary>
        [Ordem(32)]
        decimal DED { get; set; }

        /// <summary>
        /// Registro Analítico Do Documento (Código 22)
        /// </summary>
        [Ordem(33)]
        List<IRegistroD730> RegistroD730 { get; set; }

        /// <summary>
        /// Creates a D730 child. Call AdicionarRegistroD730 to place it in RegistroD730.
        /// </summary>
        IRegistroD730 CriarRegistroD730();

        /// <summary>
        /// Adds one analytic line. VL_SERV, VL_SERV_NT, VL_BC_ICMS and VL_ICMS on this record are
        /// described as sums over the D730 lines. VL_SERV_NT counts only the lines with CST_ICMS
        /// 40, 41, 50 or 51. For example, lines of 80.00 with CST 00 and 20.00 with CST 40 give
        /// VL_SERV 100.00 and VL_SERV_NT 20.00. NUM_DOC_REF and MES_DOC_REF are not nullable, so
        /// they always hold a value even when no earlier month is referenced. MES_DOC_REF keeps a
        /// full date, and only its month and year are meant for the line.
        /// </summary>
        void AdicionarRegistroD730(IRegistroD730 registroD730);
    }
}
