using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD
{
    /// <summary>
    /// Communication document record. DT_DOC, VL_DOC and VL_SERV are non-nullable, so they always
    /// hold a value. Unset, the date would be DateTime.MinValue and the amounts 0. VL_PIS and
    /// VL_COFINS here hold amounts withheld at source, while the per-item contributions go into the
    /// D501 and D505 lists.
    /// </summary>
    public interface IRegistroD500 : IRegistro
    {
        /// <summary>
        /// Indicador do tipo de operação:
        /// 0- Aquisição;
        /// 1 - Prestação 
        /// </summary>
        TipoDeOperacao IND_OPER { get; set; }
        /// <summary>
        /// Indicador do emitente do documento fiscal:0 – Emissão própria 1 – Terceiro(escrituração pelo adquirente)
        /// </summary>
        EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150):
        /// prestador no caso de ser Tipo de Operação (IND_OPER = “0”) ou do tomador no caso de prestação de serviço (IND_OPER = “1”)
        /// </summary>
        string COD_PART { get; set; }
        /// <summary>
        /// Código do modelo do documento
        /// </summary>
        string COD_MOD { get; set; }
        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.3
        /// </summary>
        SituacaoDoDocumentoFiscal COD_SIT { get; set; }
        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        string SER { get; set; }
        /// <summary>
        /// Subsérie do documento fiscal
        /// </summary>
        int SUB { get; set; }
        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        Int64 NUM_DOC { get; set; }
        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        System.DateTime DT_DOC { get; set; }
        /// <summary>
        /// Data da entrada/aquisição ou da saída/prestação do serviço
        /// </summary>
        System.Nullable<System.DateTime> DT_A_P { get; set; }
        /// <summary>
        /// Valor total do documento fiscal
        /// </summary>
        decimal VL_DOC { get; set; }
        /// <summary>
        /// Valor total dos descontos
        /// </summary>
        System.Nullable<decimal> VL_DESC { get; set; }
        /// <summary>
        /// Valor total da prestação de serviço com a incidência do ICMS (Vinculado obrigatoriamente a operação com código 59)
        /// </summary>
        decimal VL_SERV { get; set; }
        /// <summary>
        /// Valor total da prestação de serviços não tributados pelo ICMS
        /// </summary>
        System.Nullable<decimal> VL_SERV_NT { get; set; }
        /// <summary>
        /// Valor total cobrado em nome de terceiros
        /// </summary>
        System.Nullable<decimal> VL_TERC { get; set; }
        /// <summary>
        /// Valor total de despesas acessórias indicadas no documento fiscal
        /// </summary>
        System.Nullable<decimal> VL_DA { get; set; }
        /// <summary>
        /// Valor da base de cálculo do ICMS
        /// </summary>
        System.Nullable<decimal> VL_BC_ICMS { get; set; }
        /// <summary>
        /// Valor do imposto ICMS
        /// </summary>
        System.Nullable<decimal> VL_ICMS { get; set; }
        /// <summary>
        /// Código da informação complementar do documento fiscal
        /// </summary>
        string COD_INF { get; set; }
        /// <summary>
        /// Valor do PIS retido na fonte
        /// </summary>
        System.Nullable<decimal> VL_PIS { get; set; }
        /// <summary>
        /// Valor do COFINS retido na fonte
        /// </summary>
        System.Nullable<decimal> VL_COFINS { get; set; }
        /// <summary>
        /// Lista de Registros D501.
        /// </summary>
        System.Collections.Generic.List<IRegistroD501> RegistroD501 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro D501
        /// </summary>
        /// <returns></returns>
        IRegistroD501 CriarRegistroD501();
        /// <summary>
        /// Adiciona uma nova instância de Registro D501 a lista de Registros D501
        /// </summary>
        /// <param name="registroD501"></param>
        void AdicionarRegistroD501(IRegistroD501 registroD501);
        /// <summary>
        /// Lista de Registros D505.
        /// </summary>
        System.Collections.Generic.List<IRegistroD505> RegistroD505 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro D505
        /// </summary>
        /// <returns></returns>
        IRegistroD505 CriarRegistroD505();
        /// <summary>
        /// Adiciona uma nova instância de Registro D505 a lista de Registros D505
        /// </summary>
        /// <param name="registroD505"></param>
        void AdicionarRegistroD505(IRegistroD505 registroD505);
    }
}
